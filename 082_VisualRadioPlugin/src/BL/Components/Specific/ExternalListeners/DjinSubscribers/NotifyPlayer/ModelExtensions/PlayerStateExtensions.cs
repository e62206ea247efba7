using System;
using System.Collections.Generic;
using System.Linq;
using Solrovan;
using Solrovan.AirSchedule;
using VisualRadioPlugin.BL.Components.Specific.ExternalListeners.DjinSubscribers.NotifyPlayer.Models;
using VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Conditions;
using VisualRadioPlugin.Utils;

namespace VisualRadioPlugin.BL.Components.Specific.ExternalListeners.DjinSubscribers.NotifyPlayer.ModelExtensions
{
    public static class PlayerStateExtensions
    {
        /// <summary>
        /// Gives each element of the state its block's type and the user attributes of its block
        /// and of itself, read from the schedule its block file names (folder\date\file). An
        /// element whose schedule or block can't be found keeps none.
        /// </summary>
        public static void UpdateStateFromSchedule(this PlayerState state)
        {
            var elems = state.PlayingElems.Concat(new[] { state.NextElem }).Where(x => x != null);
            foreach (var elem in elems)
            {
                try
                {
                    var file_info = ScheduleFileInfo.TryBuild(elem.BlkFileName);
                    var folder = file_info == null ? null : ScheduleManager.GetScheduleFolder(file_info.ScheduleFolderPath);
                    var schedule = folder?.OpenSchedule(file_info.ScheduleDate);
                    var block = schedule?.Blocks.OfType<IScheduleBlock>().FirstOrDefault(x => x.GlobalId == elem.BlkId);
                    if (block == null)
                        continue;

                    var media_elem = block.Elements.OfType<IValueContainer>().Skip((int)elem.ElemId).FirstOrDefault();
                    elem.ScheduleElemInfo = new ScheduleElemInfo
                    {
                        BlockType = (BlockMediaType)block.Type,
                        BlockUserAttribs = UserAttribs(block),
                        ElemUserAttribs = UserAttribs(media_elem)
                    };
                }
                catch (Exception ex)
                {
                    PluginLog.LogException(ex);
                }
            }
        }

        /// <summary>
        /// The values of a node's USER_ATTRIBS child, by name.
        /// </summary>
        private static Dictionary<string, string> UserAttribs(IValueContainer node)
        {
            var result = new Dictionary<string, string>();
            var attribs = node?.FindNode("USER_ATTRIBS");
            if (attribs == null)
                return result;
            foreach (var value in attribs.Values.OfType<IValue>())
                result[value.Name] = Convert.ToString(value.Value);
            return result;
        }
    }
}

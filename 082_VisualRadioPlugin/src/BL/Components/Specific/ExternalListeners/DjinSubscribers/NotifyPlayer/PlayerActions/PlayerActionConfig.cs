using System;
using System.Diagnostics;
using VisualRadioPlugin.BL.Components.Specific.ExternalListeners.DjinSubscribers.NotifyPlayer.Models;
using VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Actions;
using VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Conditions;

namespace VisualRadioPlugin.BL.Components.Specific.ExternalListeners.DjinSubscribers.NotifyPlayer.PlayerActions
{
    /// <summary>
    /// An action sequence triggered by a player element, with the time it is due: its offset
    /// from the element's begin or before its end (seconds, or percents of the element's
    /// length), less the time since the player's notice came.
    /// </summary>
    public class PlayerActionConfig
    {
        public ActionSequenceConfig ActionConfig { get; }

        public PlayerElem CurrentElem { get; }

        public PlayerElem NextElem { get; private set; }

        public bool IsOverdue { get; }

        /// <summary>
        /// Time left until the sequence is due; zero or less means now.
        /// </summary>
        public TimeSpan DueIn { get; private set; }

        public PlayerActionConfig(ActionSequenceConfig action_config, PlayerElem current_elem, bool is_overdue)
        {
            ActionConfig = action_config;
            CurrentElem = current_elem;
            IsOverdue = is_overdue;
        }

        public void Init(PlayerElem next_elem, Stopwatch delay_sw)
        {
            NextElem = next_elem;

            var size_ms = CurrentElem.SizeS10 * 100.0;
            var pos_ms = CurrentElem.PosS10 * 100.0;
            var offset_ms = ActionConfig.OffsetType == OffsetType.Percents
                ? size_ms * ActionConfig.Offset / 100.0
                : ActionConfig.Offset * 1000.0;

            var due_ms = ActionConfig.ExecuteType == ExecuteType.Begin
                ? offset_ms - pos_ms
                : size_ms - offset_ms - pos_ms;

            DueIn = TimeSpan.FromMilliseconds(due_ms - (delay_sw?.ElapsedMilliseconds ?? 0));
        }
    }
}

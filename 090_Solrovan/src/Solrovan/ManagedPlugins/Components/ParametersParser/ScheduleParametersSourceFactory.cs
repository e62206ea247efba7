/*
 * Supports parameter sources of type Schedule. Besides building a source from XML, returning null
 * if its settings fail, the factory offers two predefined static sources. Block uses a path with
 * one placeholder for a file name and exposes the block's Name. Element uses a path with
 * placeholders for a file name and an element ID, and exposes name, artist, author and a numeric
 * type.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Solrovan.ManagedPlugins.Components.ParametersParser
{
    #region ScheduleParameters

    internal class ScheduleParametersSourceFactory : ISourceFactory
    {

        /// <summary>
        /// Used as the Name of the two predefined sources.
        /// </summary>
        public static readonly string CurrentBlock = "Block";
        public static readonly string CurrentElement = "Element";

        public string SourceTypeName
        {
            get { return "Schedule"; }
        }

        public List<ParametersSource> CreateSources()
        {
            return new List<ParametersSource>
            {
                (ParametersSource)(this.CreateScheduleCurrentBlock()),
                this.CreateScheduleCurrentElement()
            };
        }

        public ParametersSource CreateSource(XElement el, string pluginsUID)
        {
            ParametersSource src = new ScheduleParametersSource();

            if (src.SetSettings(el, pluginsUID))
            {
                return src;
            }

            return null;
        }

        private ScheduleParametersSource CreateScheduleCurrentBlock()
        {
            // The count 1 matches the single {0} in the path. The StaticParameters initializer
            // adds to the list the constructor already holds rather than replacing it, so that
            // list must exist after construction.
            return new ScheduleParametersSource(this.SourceTypeName, CurrentBlock,
                "BLK_LIST/root[FileName=\"{0}\"]", 1, true)
            {
                StaticParameters =
                {
                    new BaseParameter("Name", "Name", MPluginsCommon.ValContValueType.String)
                }
            };
        }

        private ScheduleParametersSource CreateScheduleCurrentElement()
        {
            // The count 2 matches the {0} and {1} placeholders in the path. Type is the only one
            // of the four parameters read as UInt.
            return new ScheduleParametersSource(this.SourceTypeName, CurrentElement,
                "BLK_LIST/root[FileName=\"{0}\"]/ELEM[ID=\"{1}\"]", 2, true)
            {
                StaticParameters =
                {
                    new BaseParameter("Name", "FONO_INFO/FONO_STRING_INFO/Name", MPluginsCommon.ValContValueType.String),
                    new BaseParameter("Artist", "FONO_INFO/FONO_STRING_INFO/Artist", MPluginsCommon.ValContValueType.String),
                    new BaseParameter("Author", "FONO_INFO/FONO_STRING_INFO/Author", MPluginsCommon.ValContValueType.String),
                    new BaseParameter("Type", "FONO_INFO/Type", MPluginsCommon.ValContValueType.UInt),
                }
            };
        }
    }

    #endregion ScheduleParameters
}

/*
 * Maps the media, block, execute-element and command-status enums to display strings, mostly taken
 * from the project's resource strings. Each method is a standalone switch with no shared state,
 * and the class cannot be instantiated because its only constructor is private. Unknown values
 * never throw: the two media-type methods fall back to a dashed placeholder, and the other two
 * fall back to an empty string.
 */
namespace Solrovan.ManCamSystem.Objects
{
    public class EnumNameUtils
    {
        private EnumNameUtils() { }

        /// <summary>
        /// TYPE_NONE and any value that is not listed give the same dashed placeholder. This
        /// includes an integer cast to the enum that lies outside its defined values.
        /// </summary>
        public static string GetElementMediaTypeText(MediaType mediaType)
        {
            switch (mediaType)
            {
                case MediaType.TYPE_COMMERCIAL: return Properties.Resources.Str_AdvertisingStr;
                case MediaType.TYPE_JINGLE: return Properties.Resources.Str_JinglesStr;
                case MediaType.TYPE_MUSIC: return Properties.Resources.Str_MusicStr;
                case MediaType.TYPE_PROGRAM: return Properties.Resources.Str_BroadcastsStr;
                case MediaType.TYPE_TELENEWS: return Properties.Resources.Str_NewsStr;
                case MediaType.TYPE_NONE: return "  ----  ";
                default: return "  ----  ";
            }
        }

        /// <summary>
        /// PROGRAM maps to Str_ProgramStr here, while the element-level TYPE_PROGRAM above maps to
        /// Str_BroadcastsStr, so the two methods can show different labels for programs.
        /// </summary>
        public static string GetBlockMediaTypeText(BlockMediaType blockMediaType)
        {
            switch (blockMediaType)
            {
                case BlockMediaType.COMMERCIALS: return Properties.Resources.Str_AdvertisingStr;
                case BlockMediaType.NEWS: return Properties.Resources.Str_NewsStr;
                case BlockMediaType.PROGRAM: return Properties.Resources.Str_ProgramStr;
                case BlockMediaType.MUSIC: return Properties.Resources.Str_MusicStr;
                case BlockMediaType.BLOCK: return Properties.Resources.Str_BlockStr;
                case BlockMediaType.UNDEFINED: return "  ----  ";
                default: return "  ----  ";
            }
        }

        /// <summary>
        /// Only BeginElement and EndElement have labels; any other value yields an empty string
        /// rather than a placeholder.
        /// </summary>
        public static string GetExecuteElementTypeText(ExecuteElementType executeElementType)
        {
            switch (executeElementType)
            {
                case ExecuteElementType.BeginElement: return Properties.Resources.Str_ElementBeg;
                case ExecuteElementType.EndElement: return Properties.Resources.Str_ElementEnd;
                default: return "";
            }
        }

        public static string GetCommandStatusText(CommandStatus commandStatus)
        {
            switch (commandStatus)
            {
                case CommandStatus.Execute: return Properties.Resources.Str_ExecuteAction;
                case CommandStatus.NotExecute: return Properties.Resources.Str_NotExecuteAction;
                default: return "";
            }
        }
    }
}

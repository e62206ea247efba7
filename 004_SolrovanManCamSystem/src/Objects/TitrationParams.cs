/*
 * Lists the parameter names a titration action may use, as constants in a class that cannot be
 * instantiated.
 */
using System.Collections.Generic;

namespace Solrovan.ManCamSystem.Objects
{
    public class TitrationParams
    {
        private TitrationParams()
        {
        }

        public const string CurrentTitle = "CurrentTitle";
        public const string CurrentArtist = "CurrentArtist";
        public const string NextTitle = "NextTitle";
        public const string NextArtist = "NextArtist";
        public const string Scene = "Scene";
        public const string Mode = "Mode";
        public const string Camera = "Camera";
        public const string ClipName = "ClipName";
        public const string DelayDuration = "DelayDuration";
        public const string Video = "Video";

        /// <summary>
        /// Returns a new list on each call, so callers may modify it freely. It holds all ten
        /// names, with DelayDuration placed before ClipName, unlike the order of the constants.
        /// </summary>
        public static List<string> GetAvailableParams()
        {
            return new List<string>(new string[] { 
                CurrentTitle,
                CurrentArtist,
                NextTitle,
                NextArtist,
                Scene,
                Mode, 
                Camera,
                DelayDuration,
                ClipName,
                Video
            });
        }
    }
}

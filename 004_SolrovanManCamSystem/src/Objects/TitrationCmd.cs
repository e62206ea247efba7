/*
 * Names the commands as string constants so the same spelling is used wherever a command string is
 * built or compared. Because they are const, the values are copied into referring code at build
 * time, and changing one requires rebuilding those callers.
 */
namespace Solrovan.ManCamSystem.Objects
{
    public class TitrationCmd
    {
        public const string On = "On";
        public const string Off = "Off";
        public const string FFW = "FFW";
        public const string SetScene = "SetScene";
        public const string StartPlaylist = "StartPlaylist";
        public const string StopPlaylist = "StopPlaylist";
        public const string ChangeMode = "ChangeMode";
        public const string ChangeCamera = "ChangeCamera";
        public const string UpdateTitrationText = "UpdateTitrationText";
        public const string StartElementWithDelayedStop = "StartElementWithDelayedStop";
        public const string PlayMovieClip = "PlayMovieClip";
        public const string StartRecord = "StartRecord";
        public const string StopRecord = "StopRecord";
    }
}

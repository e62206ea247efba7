using System.Collections.Generic;

namespace PodCasts.Infrastructure.Skylark
{
    /// <summary>
    /// A video track of the edit list.
    /// </summary>
    public class VideoTrack
    {
        public List<VideoClip> VideoClips { get; set; }
    }
}

using System.Collections.Generic;

namespace PodCasts.Infrastructure.Skylark
{
    /// <summary>
    /// An audio track of the edit list.
    /// </summary>
    public class AudioTrack
    {
        public List<AudioClip> AudioClips { get; set; }
    }
}

using System.Collections.Generic;

namespace PodCasts.Infrastructure.Skylark
{
    /// <summary>
    /// The editor's edit list (".slc"), written with XmlSerializer: frame format, audio format,
    /// length in frames and the video and audio tracks.
    /// </summary>
    public class ComplexClip
    {
        public string Sar { get; set; }

        public uint Rate { get; set; }

        public int Channels { get; set; }

        public uint Width { get; set; }

        public uint Height { get; set; }

        public double FrameTime { get; set; }

        public int Duration { get; set; }

        public List<VideoTrack> VideoTracks { get; set; }

        public List<AudioTrack> AudioTracks { get; set; }
    }
}

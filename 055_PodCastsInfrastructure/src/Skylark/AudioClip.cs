namespace PodCasts.Infrastructure.Skylark
{
    /// <summary>
    /// An audio clip on a track: source, position on the track, in and out points in frames, the
    /// link id it shares with its video, speed, mix and volume.
    /// </summary>
    public class AudioClip
    {
        public string Src { get; set; }

        public int Pos { get; set; }

        public int In { get; set; }

        public int Out { get; set; }

        public int LinkID { get; set; }

        public int Speed { get; set; }

        public string Mix { get; set; }

        public double Volume { get; set; }
    }
}

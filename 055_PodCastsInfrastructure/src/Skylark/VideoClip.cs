namespace PodCasts.Infrastructure.Skylark
{
    /// <summary>
    /// A video clip on a track: source, position on the track, in and out points in frames, the
    /// link id it shares with its audio, speed and title.
    /// </summary>
    public class VideoClip
    {
        public string Src { get; set; }

        public int Pos { get; set; }

        public int In { get; set; }

        public int Out { get; set; }

        public int LinkID { get; set; }

        public int Speed { get; set; }

        public string Title { get; set; }
    }
}

namespace PodCasts.Infrastructure.Domain
{
    /// <summary>
    /// FrameRate's label as an extension of a frame rate value (051 writes frame_rate.Description()).
    /// </summary>
    public static class FrameRateExtensions
    {
        public static string Description(this double frame_rate)
        {
            return FrameRate.Description(frame_rate);
        }
    }
}

/*
 * Output container formats, numbered explicitly from 0 to 3.
 */
namespace PodCasts.Infrastructure.Domain
{
    public enum VideoContainer
    {
        Avi = 0,
        Mp4 = 1,
        Mpg = 2,
        Mov = 3
    }
}

/*
 * A podcast's name, description and file path as publishers receive it.
 */
namespace PodCasts.Infrastructure.Domain
{
    public interface IPodCast
    {
        string Name { get; set; }
        string Description { get; set; }
        string Filename { get; set; }
    }
}

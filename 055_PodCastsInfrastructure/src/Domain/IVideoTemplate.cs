/*
 * Named intro and outro clips; a null filename leaves that part out.
 */
namespace PodCasts.Infrastructure.Domain
{
    public interface IVideoTemplate
    {
        string Name { get; set; }

        string IntroFilename { get; set; }
        
        string OutroFilename { get; set; }
    }
}

using System.Collections.Generic;
using PodCasts.Infrastructure.Domain;

namespace PodCasts.Infrastructure.YouTube
{
    /// <summary>
    /// A video to upload to YouTube: the file, its title (Name), description, privacy, category and
    /// tags.
    /// </summary>
    public class YouTubeVideoFile : IPodCast
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string Filename { get; set; }

        public PrivacyStatus PrivacyStatus { get; set; }

        public string CategoryId { get; set; }

        public List<string> Tags { get; set; }
    }
}

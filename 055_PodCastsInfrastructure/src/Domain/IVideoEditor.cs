/*
 * Renders a source file to a destination from encoding settings and a template, with integer
 * progress. Exists reports availability.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace PodCasts.Infrastructure.Domain
{
    public interface IVideoEditor
    {
        bool Exists { get; }
        Task EditAsync(IVideoEncodingTemplate encoding_template, IVideoTemplate template, string src_filename, string dest_filename, 
            Action<int> progress_updated, CancellationToken token);
    }
}

/*
 * Uploads a podcast asynchronously and can be cancelled. Progress arrives through UploadResult
 * callbacks and response text through a string callback.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace PodCasts.Infrastructure.Domain
{
    public interface IPublisher<in TPodCast> where TPodCast : IPodCast
    {
        Task PublishAsync(TPodCast pod_cast, Action<UploadResult> progress_changed, Action<string> response_received,
            CancellationToken cancellation_token);
    }
}

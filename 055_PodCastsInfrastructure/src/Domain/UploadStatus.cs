/*
 * Upload stages, from not started through to completed or failed.
 */
namespace PodCasts.Infrastructure.Domain
{
    public enum UploadStatus
    {
        NotStarted,
        Starting,
        Uploading,
        Completed,
        Failed
    }
}

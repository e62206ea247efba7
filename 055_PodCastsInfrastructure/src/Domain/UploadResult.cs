/*
 * Upload snapshot: the status, any failure exception, and the bytes sent so far.
 */
using System;

namespace PodCasts.Infrastructure.Domain
{
    public class UploadResult
    {
        public UploadStatus Status { get; set; }

        public Exception Exception { get; set; }

        public long BytesSent { get; set; }
    }
}

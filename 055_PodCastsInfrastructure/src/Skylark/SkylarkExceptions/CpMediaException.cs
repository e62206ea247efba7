using System;

namespace PodCasts.Infrastructure.Skylark.SkylarkExceptions
{
    /// <summary>
    /// Raised when the renderer exits with a nonzero code, which is kept here.
    /// </summary>
    public class CpMediaException : Exception
    {
        public int ErrorCode { get; }

        public CpMediaException(int error_code)
        {
            ErrorCode = error_code;
        }
    }
}

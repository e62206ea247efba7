using System;

namespace PodCasts.Infrastructure.Skylark.SkylarkExceptions
{
    /// <summary>
    /// Raised when the editor exits without saving the edit list.
    /// </summary>
    public class NewsCutListWasNotModifiedException : Exception
    {
        public NewsCutListWasNotModifiedException()
        {
        }
    }
}

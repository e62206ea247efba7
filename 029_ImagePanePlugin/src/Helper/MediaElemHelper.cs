/*
 * Extension helpers for media elements: a null-safe test for a nonzero DbId, and a type test that
 * casts an object to IMediaElem.
 */
using System.Diagnostics.CodeAnalysis;

using Solrovan;

namespace ImagePane.Plugin.Helper
{
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "To be refactored")]
    public static class MediaElemHelper
    {
        public static bool IsDbItem(this IMediaElem item)
        {
            // A null item and a DbId of zero both yield false.
            return item != null && item.DbId != 0;
        }

        public static bool TryValidateMediaItem(object target, out IMediaElem mediaTarget)
        {
            return (mediaTarget = target as IMediaElem) != null;
        }
    }
}

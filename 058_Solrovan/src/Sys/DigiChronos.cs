/*
 * Forwards scheduler adds, removals and refreshes to a static implementation, which must be
 * assigned before any call or a NullReferenceException follows.
 */
using Solrovan;
using Solrovan.Sys;

namespace Solrovan.Sys
{
    public static class DigiChronos
    {
        internal static IDigiChronos Implementation;
        
        public static void AddScheduler(ImScheduler scheduler)
        {
            Implementation.AddScheduler(scheduler);
        }
        public static void RemoveScheduler(string id)
        {
            Implementation.RemoveScheduler(id);
        }
        public static void RefreshScheduler(string id)
        {
            Implementation.RefreshScheduler(id);
        }
    }
}

/*
 * Forwards PCM downmix and stretch requests to a static media-processing implementation, and
 * defines the parameters of a stretch request.
 */
using System;
using Solrovan;
using Solrovan.Sys;

namespace Solrovan.Sys
{
    public static class MediaProcessor
    {
        internal static IMediaProcessor Implementation;
        /// <summary>
        /// Passes every argument on unchanged, including the ref error, so whatever the
        /// implementation stores there reaches the caller.
        /// </summary>
        public static bool DownmixToPcm(IMediaElem elem, 
                                        string dst_file, 
                                        CopyDelegate prog_delegate, 
                                        IntPtr delegate_data,
                                        ref Exception error)
        {
            return Implementation.DownmixToPcm(elem, 
                                               dst_file, 
                                               prog_delegate, 
                                               delegate_data, 
                                               ref error);
        }
        public static IMediaElem DoStretch(D2MediaStretchParams stretch_params)
        {
            return Implementation.DoStretch(stretch_params);
        }
    }

    /// <summary>
    /// Groups the source element, destination file, stretch limit and planned duration for one
    /// DoStretch call.
    /// </summary>
    public class D2MediaStretchParams
    {
        public IMediaElem SrcElem { get; set; }
        public string DstFile { get; set; }
        public double MaxStretch { get; set; }
        public int PlanDuration { get; set; }
    }
}

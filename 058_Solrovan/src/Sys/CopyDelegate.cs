using System;

namespace Solrovan.Sys
{
    /// <summary>
    /// Progress of a media copy; delegate_data is what the caller passed along with the delegate.
    /// </summary>
    public delegate void CopyDelegate(int percent, IntPtr delegate_data);
}

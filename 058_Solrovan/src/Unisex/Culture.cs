using System.Globalization;
using System.Threading;

namespace Solrovan.Unisex
{
    /// <summary>
    /// The host's UI language for a plug-in's window: window plug-ins set it from
    /// Configuration.GetCurrentCulture() before they show their controls.
    /// </summary>
    public static class Culture
    {
        /// <summary>
        /// Makes the culture with this LCID the calling thread's UI culture.
        /// </summary>
        public static void SetCulture(int lcid)
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(lcid);
        }
    }
}

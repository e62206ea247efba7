/*
 * Static helpers for the notification sender: a short random hex id for new events, plus logging
 * wrappers that pass messages and exception text to DebugLog under the MAIN category.
 */
using System;
using Solrovan.Sys;

namespace Solrovan.ServicePlugins.NotifySender
{
	class NsCommon
	{
		public static string ShortId()
		{
			Int64 hashCode = 1;
			var id = Guid.NewGuid().ToByteArray();
			foreach (var a in id)
			{
				// Multiplies (byte + 1) over the 16 GUID bytes, so no factor is zero, and the
				// Int64 product can wrap on overflow.
				hashCode = hashCode * ((int)a + 1);
			}

			// Subtracting the current ticks further varies the result before it is formatted as
			// hex.
			return string.Format("{0:x}", hashCode - DateTime.Now.Ticks);
		}

		public static void Error(string subId, string message)
		{
			DebugLog.DoDbgLog("MAIN", subId, message, EVT_LOG_TYPE.DIGIERR_ERROR);
		}

		public static void Error(string subId, Exception ex)
		{
			Error(subId, "\nMessage: " + ex.Message + " \nStack: " + ex.StackTrace);
		}

		public static void Error(string subId, string message, Exception ex)
		{
			Error(subId, message + "\nErrorMessage: " + ex.Message + " \nStack: " + ex.StackTrace);
		}

		public static void Message(string subId, string message)
		{
			DebugLog.DoDbgLog("MAIN", subId, message, EVT_LOG_TYPE.DIGIERR_ERROR);
		}
	}
}

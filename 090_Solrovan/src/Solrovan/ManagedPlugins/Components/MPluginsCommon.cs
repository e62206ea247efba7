/*
 * Static helpers for plugin code: id generators and wrappers that write text to DebugLog. Every
 * Error overload builds a message, adding the exception message and stack trace when one is given,
 * and sends it through the string overload at debug level, the same level Message uses.
 */
namespace Solrovan.ManagedPlugins.Components
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Solrovan.Sys;
    using Solrovan.Events;

    class MPluginsCommon
    {
        //=========================================================
        // NomId - Generate a unique number for the session
        //=========================================================
        static long _NomId = 0;

        /// <summary>
        /// Multiplies each byte of a fresh GUID plus one, subtracts the current tick count and
        /// formats the result as lowercase hex.
        /// </summary>
        public static string ShortId()
        {
            long sum = 1;
            foreach (var id in System.Guid.NewGuid().ToByteArray())
            {
                sum *= (id + 1);
            }

            return string.Format("{0:x}", sum - DateTime.Now.Ticks);
        }

        /// <summary>
        /// Post-increment returns 0 on the first call, then 1, 2 and so on for the life of the
        /// process.
        /// </summary>
        public static long NomId()
        {
            return _NomId++;
        }

        // implicit Error message
        public static void Error(string subId, string message)
        {
            DebugLog.DoDbgLog(Sys.DbgCat.MAIN, subId, message, EVT_LOG_TYPE.LOG_DEBUG);
        }

        // implicit Error message
        public static void Error(string subId, Exception ex)
        {
            // The text starts with a newline, so the message and stack trace appear below the log
            // line's prefix.
            Error(subId, "\nMessage: " + ex.Message + " \nStack: " + ex.StackTrace);
        }

        // implicit Error message
        public static void Error(string subId, string message, Exception ex)
        {
            Error(subId, message + "\nErrorMessage: " + ex.Message + " \nStack: " + ex.StackTrace);
        }

        // Log error when parsing config file
        public static void ParseSettingsError(string subId, Exception ex)
        {
            Error(subId, string.Format("Failed to read the settings file.\n{0} \n{1}", ex.Message, ex.StackTrace));
        }

        public static void Message(string subId, string message)
        {
            DebugLog.DoDbgLog(Sys.DbgCat.MAIN, subId, message, EVT_LOG_TYPE.LOG_DEBUG);
        }

        public enum ValContValueType { UInt, Double, String, Bool };

        /// <summary>
        /// Builds a new dictionary on each call, mapping each ValContValueType to its CLR type,
        /// e.g. UInt to UInt32.
        /// </summary>
        public static Dictionary<ValContValueType, Type> ValContSystemTypes()
        {
            return new Dictionary<ValContValueType, Type>()
            {
                { ValContValueType.Bool, typeof(Boolean)},
                { ValContValueType.Double, typeof(Double)},
                { ValContValueType.String, typeof(String)},
                { ValContValueType.UInt, typeof(UInt32)}
            };
        }
    }
}

/*
 * Sends the plugin's log messages to DebugLog under one fixed log id, tagging each with a sub-id
 * built from the calling source file and member. The public methods differ only in the level they
 * pass. Caller-info attributes fill in the file and member, so callers pass just a message or an
 * exception.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using CommonUtils.Log.Helpers;
using Solrovan.Sys;

namespace PodCasts.Settings
{
    internal static class PluginLog
    {
        private const string LOG_ID = "ExtenderPlugin";

        private static void Log(EVT_LOG_TYPE type, String sub_id, String message)
        {
            DebugLog.DoDbgLog(LOG_ID, sub_id, message, type);
        }

        public static void LogDebug(String message, [CallerFilePath] String file_path = null, [CallerMemberName] String member_name = null)
        {
            GenerateSubIdAndLog(EVT_LOG_TYPE.Debug, file_path, member_name, message);
        }

        public static void LogText(String message, [CallerFilePath] String file_path = null, [CallerMemberName] String member_name = null)
        {
            GenerateSubIdAndLog(EVT_LOG_TYPE.Text, file_path, member_name, message);
        }

        public static void LogWarning(String message, [CallerFilePath] String file_path = null, [CallerMemberName] String member_name = null)
        {
            GenerateSubIdAndLog(EVT_LOG_TYPE.Warning, file_path, member_name, message);
        }

        public static void LogError(String message, [CallerFilePath] String file_path = null, [CallerMemberName] String member_name = null)
        {
            GenerateSubIdAndLog(EVT_LOG_TYPE.Error, file_path, member_name, message);
        }

        public static void LogException(Exception exception, [CallerFilePath] String file_path = null, [CallerMemberName] String member_name = null)
        {
            // Exceptions are logged at Error level with the text ExceptionExpander produces.
            GenerateSubIdAndLog(EVT_LOG_TYPE.Error, file_path, member_name, ExceptionExpander.Expand(exception));
        }

        private static void GenerateSubIdAndLog(EVT_LOG_TYPE type, String file_path, String member_name, String message)
        {
            // Only the file name is kept, not the full path; a call from Load in
            // ConfigRepository.cs yields "ConfigRepository.cs->Load".
            String sub_id = Path.GetFileName(file_path) + "->" + member_name;
            Log(type, sub_id, message);
        }
    }
}

/*
 * Sends plugin log messages to DebugLog under one fixed log id, tagged with a sub id built from
 * the caller's file name and member name, which the compiler fills in through the caller-info
 * attributes. The public methods differ only in the event type they pass. LogException is an
 * extension on Exception that logs the expanded exception text as an error. Every call goes
 * through GenerateSubIdAndLog and then Log.
 */
using CommonUtils.Log.Helpers;
using Solrovan.Sys;
using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace PodCasts.Publish
{
	internal static class PluginLog
	{
		private const string LOG_ID = "PodCastsPublish";

		private static void Log(EVT_LOG_TYPE type, string sub_id, string message)
		{
			DebugLog.DoDbgLog(LOG_ID, sub_id, message, type);
		}

		/// <summary>
		/// Callers should leave file_path and member_name out, because passing them explicitly
		/// replaces the compiler-supplied caller info in the sub id.
		/// </summary>
		public static void LogDebug(string message, [CallerFilePath] string file_path = null, [CallerMemberName] string member_name = null)
		{
			GenerateSubIdAndLog(EVT_LOG_TYPE.DEBUG, file_path, member_name, message);
		}

		public static void LogText(string message, [CallerFilePath] string file_path = null, [CallerMemberName] string member_name = null)
		{
			GenerateSubIdAndLog(EVT_LOG_TYPE.TEXT, file_path, member_name, message);
		}

		public static void LogWarning(string message, [CallerFilePath] string file_path = null, [CallerMemberName] string member_name = null)
		{
			GenerateSubIdAndLog(EVT_LOG_TYPE.WARNING, file_path, member_name, message);
		}

		public static void LogError(string message, [CallerFilePath] string file_path = null, [CallerMemberName] string member_name = null)
		{
			GenerateSubIdAndLog(EVT_LOG_TYPE.ERROR, file_path, member_name, message);
		}

		public static void LogException(this Exception exception, [CallerFilePath] string file_path = null, [CallerMemberName] string member_name = null)
		{
			GenerateSubIdAndLog(EVT_LOG_TYPE.ERROR, file_path, member_name, ExceptionExpander.Expand(exception));
		}

		private static void GenerateSubIdAndLog(EVT_LOG_TYPE type, string file_path, string member_name, string message)
		{
			// For example, a file_path of "C:\src\Foo.cs" and a member_name of "Show" give
			// "Foo.cs->Show", so the directory part is dropped.
			var sub_id = $"{Path.GetFileName(file_path)}->{member_name}";
			Log(type, sub_id, message);
		}
	}
}

using System;

namespace Solrovan.Parser
{
	/// <summary>
	/// Settings of the log analyser that SettingsEditor edits: where the logs are and the four
	/// conditions of a StringFilterGroup.
	/// </summary>
	[Serializable]
	public class LogAnalyserSettings
	{
		public string LogFilesDirectory = string.Empty;
		public string ExcludeExpression = Constants.SETTING_EXCLUDE_EXP_DEFAULT;
		public string ErrorExpression = Constants.SETTING_ERROR_EXP_DEFAULT;
		public string WarningExpression = Constants.SETTING_WARNING_EXP_DEFAULT;
		public string InformationExpression = Constants.SETTING_INFORMATION_EXP_DEFAULT;
	}
}

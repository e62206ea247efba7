namespace Solrovan.Parser
{
	/// <summary>
	/// Default conditions of the log analyser settings ("For default" in SettingsEditor). An empty
	/// information condition takes every record that no other condition took.
	/// </summary>
	public static class Constants
	{
		public const string SETTING_EXCLUDE_EXP_DEFAULT = "";
		public const string SETTING_ERROR_EXP_DEFAULT = "error | exception | fail";
		public const string SETTING_WARNING_EXP_DEFAULT = "warning";
		public const string SETTING_INFORMATION_EXP_DEFAULT = "";
	}
}

namespace ValueRemoteSource.Client
{
	/// <summary>
	/// Log ids of the ValueRemoteSource service and of its settings dialog.
	/// </summary>
	public static class Constants
	{
		public const string ValueRemoteSourceService = "ValueRemoteSourceService";
		public const string ValueRemoteSourceClient = "ValueRemoteSourceClient";
	}
}

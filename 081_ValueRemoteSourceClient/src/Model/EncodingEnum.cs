namespace ValueRemoteSource.Client.Model
{
	/// <summary>
	/// Text encodings a data source can be set to read with.
	/// </summary>
	public enum EncodingEnum
	{
		Default,
		Win1251,
		Win1252,
		UTF8,
		UTF16,

		// The spellings the service (016) uses
		Windows1251 = Win1251,
		Windows1252 = Win1252
	}
}

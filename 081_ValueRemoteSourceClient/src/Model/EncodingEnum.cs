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
		UTF16
	}
}

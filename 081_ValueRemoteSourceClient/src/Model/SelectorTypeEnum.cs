namespace ValueRemoteSource.Client.Model
{
	/// <summary>
	/// How a selector picks values from a document.
	/// </summary>
	public enum SelectorTypeEnum
	{
		XPath,
		RegExp
	}
}

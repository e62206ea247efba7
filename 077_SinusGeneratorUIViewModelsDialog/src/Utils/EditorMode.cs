namespace SinusGenerator.UI.Utils
{
	/// <summary>
	/// What an editor dialog does with its item: a new one, the listed one, or a copy of it.
	/// </summary>
	public enum EditorMode
	{
		New,
		Edit,
		Copy
	}
}

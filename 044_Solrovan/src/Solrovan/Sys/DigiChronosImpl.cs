namespace Solrovan.Sys
{
	/// <summary>
	/// A concrete ImChronos with no members of its own; all behavior comes from ImChronos.
	/// </summary>
	internal class DigiChronosImpl : ImChronos
	{
		public DigiChronosImpl()
		{
		}
	}
}

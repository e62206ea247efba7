namespace Solrovan.Plugins {
	/// <summary>
	/// Marker class
	/// </summary>
	class PlayerInfoSource {
	}
}

/*
 * Declares an internal class with only an empty constructor.
 */
namespace Solrovan.Plugins
{
	class PlayerInfoSource
	{
		public PlayerInfoSource()
		{
		}
	}
}

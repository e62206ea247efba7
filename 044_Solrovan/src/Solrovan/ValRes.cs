/*
 * A mutable holder that pairs a string key with three numeric results, all set in the constructor.
 */
namespace Solrovan
{
	internal class ValRes
	{
		public string Key;

		public int Res1;

		public long Res2;

		public uint Res3;

		public ValRes(string key, int res1, long res2, uint res3)
		{
			Key = key;
			Res1 = res1;
			Res2 = res2;
			Res3 = res3;
		}
	}
}

/*
 * Returns the first string when CurrentCultureName is 1033, otherwise the second.
 */
namespace Solrovan.Localization
{
	public class Getting
	{
		public static int CurrentCultureName = 1033;
		public static string EO(string en, string other)
		{
			if (CurrentCultureName == 1033)
				return en;
			else 
				return other;
		}
		
    }
}

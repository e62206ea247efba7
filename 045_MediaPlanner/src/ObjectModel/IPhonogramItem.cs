/*
 * An item that returns its parameters as a name-to-value dictionary.
 */
using System.Collections.Generic;

namespace MediaPlanner.ObjectModel
{
	public interface IPhonogramItem
	{
		Dictionary<string, object> GetParameters();
	}
}

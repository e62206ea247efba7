using System;


namespace Solrovan.Sys
{
	/// <summary>
	/// Типичный интерфейс для объектов которых может касаться расписание.
	/// </summary>
	public interface ImScheduled
	{
		/// <summary>
		/// Moment the scheduled object refers to; GetItems selects objects by this value.
		/// </summary>
		System.DateTime Time { get; }
		/// <summary>
		/// Key under which happened items are grouped in the dictionary passed to Happend.
		/// </summary>
		string Axis { get; }
	}
}

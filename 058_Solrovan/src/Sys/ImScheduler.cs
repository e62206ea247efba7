using System;


namespace Solrovan.Sys
{
	/// <summary>
	/// Интерфейс для "расписаний" и "летописцев" 
	/// </summary>
	public interface ImScheduler
	{
		/// <summary>
		/// Returns objects whose time falls between from and to; prehistory asks for items that are
		/// already in the past.
		/// </summary>
		System.Collections.Generic.List<ImScheduled> GetItems(DateTime from, DateTime to, bool prehistory);
		/// <summary>
		/// Receives happened objects grouped by their Axis string.
		/// </summary>
		void Happend(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<ImScheduled>> happend);
		/// <summary>
		/// Получить ID расписания, к которому подключен этот летописец. 
		/// </summary>
		string SchedulerId { get; }
		/// <summary>
		/// Called when a chronicler attaches to this scheduler; pair with OnExclude.
		/// </summary>
		void OnInclude(ImChronos chronos);
		/// <summary>
		/// Called on detach; no chronicler is passed, so the implementation must keep the one from
		/// OnInclude.
		/// </summary>
		void OnExclude();
	}
}

namespace Solrovan.Sys
{
	/// <summary>
	/// Летописец, который имплементирует этот интерфейс, будет выполнять рассылку событий о том, что прозошло.
	/// </summary>
	public interface ImChronos
	{
		/// <summary>
		/// Called so the chronicler pulls fresh items from the given scheduler and sends out events
		/// for what has happened.
		/// </summary>
		void Refresh(ImScheduler scheduler);
	}
}

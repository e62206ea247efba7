namespace Solrovan.Sys
{
	/// <summary>
	/// Описывает пользователя в системе работы с БД.
	/// </summary>
	public interface IUser
	{
		/// <summary>
		/// Получить логин (user name) пользователя.
		/// </summary>
		string Login { get; set; }
		/// <summary>
		/// Возвращает полное имя пользователя. 
		/// </summary>
		string FullName { get; set; }
		/// <summary>
		/// Возвращает описание пользователя.
		/// </summary>
		string Description { get; set; }
		/// <summary>
		/// ID описателя входного подключения к БД
		/// </summary>
		int DbId { get; set; }
		/// <summary>
		/// Пользователь отключен?
		/// </summary>
		bool Disabled { get; set; }
	}
}

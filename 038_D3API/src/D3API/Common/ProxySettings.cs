using System;

/// <summary>
/// Структура настроек прокси
/// </summary>
namespace D3API.Common
{
	/// <summary>
	/// Proxy options stored as a value type, so assigning it copies every field.
	/// </summary>
	[Serializable]
	public struct ProxySettings
	{
		/// <summary>Использовать прокси</summary>
		public bool UsedProxy;
		/// <summary>Определять автоматически настройки прокси</summary>
		public bool AutomaticSettings;
		/// <summary>Адрес прокси</summary>
		public string Address;
		/// <summary>Порт прокси (прим. 8080)</summary>
		public short Port;
		/// <summary>Прокси требует аутентификации</summary>
		public bool Autentification;
		/// <summary>Логин</summary>
		public string Login;
		/// <summary>Пароль</summary>
		public string Password;

		/// <summary>Значение по умолчанию</summary>
		public static ProxySettings Default
		{
			get
			{
				// A fresh instance each call, with automatic detection on and empty strings
				// instead of null, so callers may edit the result freely.
				return
					new ProxySettings
					{
						UsedProxy = false,
						AutomaticSettings = true,
						Address = string.Empty,
						Port = 0,
						Autentification = false,
						Login = string.Empty,
						Password = string.Empty
					};
			}
		}
	}
}

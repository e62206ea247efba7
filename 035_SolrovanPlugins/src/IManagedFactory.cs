using System.Collections.Generic;
using D3API.Common;
using Solrovan.Plugins;

// ReSharper disable once CheckNamespace - Для всех частей Spot - "Solrovan.Plugins"
namespace Solrovan.Plugins
{
	/// <summary>
	/// Фабрика, производящая различные объекты одного типа
	/// </summary>
	/// <typeparam name="TObjSet"> Тип-параметр объекта фабрики </typeparam>
	public interface IManagedFactory<TObjSet> : IUnique, IKnownTypeSource where TObjSet : class
    {
        /// <summary>
        /// Создать объект фабрики.
        /// </summary>
        /// <param name="settings"> Параметры объекта  </param>
        /// <returns> Идентификатор созданного объекта. null, если неуспешно </returns>
        string CreateObject(TObjSet settings);

        /// <summary>
        /// Получить все идентификаторы объектов фабрики
        /// </summary>
        /// <returns> Идентификаторы объектов фабрики </returns>
        IEnumerable<string> GetObjectIds();

        /// <summary>
        /// Получить настройки объекта фабрики.
        /// </summary>
        /// <returns> Параметры объекта / null </returns>
        TObjSet GetSettings(string uid);

        /// <summary>
        /// Пересоздать компонент с новыми настройками . 
        /// Компонент может пересоздаться как новы, если не получится
        /// применить новые настройки без полного уничтожения объекта.
        /// </summary>
        bool TuneObject(string uid, TObjSet settings);

        /// <summary>
        /// Удалить объект фабрики
        /// </summary>
        bool DeleteObject(string uid);
	}
}

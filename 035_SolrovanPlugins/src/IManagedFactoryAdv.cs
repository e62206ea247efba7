using System;
using D3API.Common;

// ReSharper disable once CheckNamespace - Для всех частей Spot - "Solrovan.Plugins"
namespace Solrovan.Plugins
{
	/// <summary>
	/// Расширенная фабрика, помимо управления объектами создаваемого типа,
	/// позволяет отслеживать состояние объекта и настройки фабрики
	/// </summary>
	/// <typeparam name="TObjSet">Тип объекта фабрики</typeparam>
	/// <typeparam name="TObjState">Тип состояния объекта фабрики</typeparam>
	/// <typeparam name="TFactSet">Тип настроек фабрики</typeparam>
	/// <typeparam name="TFactState">Тип состояния фабрики</typeparam>
	public interface IManagedFactoryAdv<TObjSet, TObjState, TFactSet, TFactState>: IManagedFactory<TObjSet>
		where TObjSet : class where TObjState : class where TFactSet : class where TFactState : class
	{
		/// <summary>
		/// Попытаться получить состояние объекта фабрики
		/// </summary>
		/// <param name="uid">Идентификатор объекта фабрики</param>
		/// <returns>Состояние объекта / null, если не возможно или не существует</returns>
		TObjState GetObjState(string uid);

		/// <summary>
		/// Состояние фабрики
		/// </summary>
		TFactState FactoryState { get; }

		/// <summary>
		/// Настройки фабрики. Доступно на запись и чтение.
		/// При изменении настроек фабриков, также должны обновиться настройки объектов фабрики
		/// </summary>
		TFactSet FactorySettings { get; set; }

		/// <summary>
		/// Событие об изменении объекта фабрики.
		/// Т.к. внутри IManagedFactory.CreateObject, GetObject, TuneObject, DeleteObject,
		/// пересоздание объекта компонента инструментируется в IManagedFactoryAdv.UpdateObjectState
		/// Вывзывающий код, должен сделать подписку на событие об изменении состояния объекта.
		/// событие посылается только новыми состояниями, и соответствующих методов, или же
		/// событием свойства FactorySettings
		/// </summary>
		event Action<string, TObjState> ObjectChanged;

		/// <summary>
		/// Событие об изменении фабрики
		/// </summary>
		event Action<TFactState> FactoryChanged;
	}
}

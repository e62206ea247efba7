using System;
using System.Collections.Generic;
using D3API.Common;
using Solrovan.Events;

// ReSharper disable once CheckNamespace - Для всех частей Spot - "Solrovan.Plugins"
namespace Solrovan.Plugins
{
	/// <summary>
	/// Объект удалённой фабрики, которую можно использовать в Presentation/Window, как обычную фабрику.
	/// </summary>
	/// <typeparam name="T">Тип объекта фабрики, создаваемого удалённо</typeparam>
	public class RemoteFactory<T>: IManagedFactory<T>, IKnownTypeSource where T: class
	{
		/// <summary>
		/// Адрес получателя
		/// </summary>
		protected EvtAddress RemoteRecepient = new EvtAddress("", "FactoryFarm");

		/// <summary>
		/// Адрес удалённого объекта
		/// </summary>
		public string RemoteHost
		{
			get { return RemoteRecepient.Host; }
			// RemoteFactoryAdv subscribes with the host in effect when FactoryId is set, so set
			// this first.
			set { RemoteRecepient.Host = value; }
		}

		/// <summary>
		/// Адрес для события и вызова функций удалённого объекта
		/// </summary>
		protected string dstAddress => RemoteRecepient.Address;

		/// <summary>
		/// One caller serves every call from this instance, and known types only accumulate.
		/// </summary>
		protected EvtMethodCaller caller = new  EvtMethodCaller();

		/// <summary>
		/// Создаёт экземпляр объекта
		/// </summary>
		public RemoteFactory()
		{
			// Типы, обязательные для вызова удалённых функций
			caller.AddKnownType(typeof(T));
			// GetObjectIds casts its reply to List<string>, so that type must be known for the
			// reply to arrive as one.
			caller.AddKnownType(typeof(List<string>));
		}

		/// <summary>
		/// Идентификатор фабрики в ObjectService-е
		/// </summary>
		public string FactoryId { get; set; }

		/// <summary>
		/// Получить все объекты фабрики
		/// </summary>
		/// <returns>Объекты фабрики</returns>
		public IEnumerable<T> GetObjects()
		{
			// This makes one call for the id list plus one call per id. Ids whose settings come
			// back null are skipped, so the result can be shorter than the id list.
			var objs = new List<T>();
			foreach(var id in GetObjectIds())
			{
				var settings = GetSettings(id);
				if (settings != null)
					objs.Add(settings);
			}

			return objs;
		}

		/// <summary>
		/// Создать объект фабрики
		/// </summary>
		/// <param name="settings">Параметры объекта</param>
		/// <returns>Идентификатор созданного объекта</returns>
		public string CreateObject(T settings)
		{
			var res = caller.ResultMethod(dstAddress, FactoryId, "CreateObject", settings);
			// A failed call and a wrong reply type both yield null.
			if (res == null)
				return null;

			if (!(res is string))
			{
				DigiException.AssertAndLog("Return type is not string");
				return null;
			}
				
			return (string)res;
		}

		/// <summary>
		/// Получить все идентификаторы объектов фабрики
		/// </summary>
		/// <returns>Идентификаторы объектов фабрики</returns>
		public IEnumerable<string> GetObjectIds()
		{
			var res = caller.ResultMethod(dstAddress, FactoryId, "GetObjectIds", null);
			// This never returns null; a failure gives an empty list.
			if (res == null)
				return new List<string>();

			if (!(res is List<string>))
			{
				DigiException.AssertAndLog("Return type is not List<string>");
				return new List<string>();
			}

			return (List<string>) res;
		}

		/// <summary>
		/// Получить настройки объекта фабрики
		/// </summary>
		/// <param name="uid">Идентификатор объекта</param>
		/// <returns>Настройки объекта / null, если объекта не существует</returns>
		public T GetSettings(string uid)
		{
			var res = caller.ResultMethod(dstAddress, FactoryId, "GetSettings", uid);
			if (res == null)
				return null;

			if (!(res is T))
			{
				DigiException.AssertAndLog("Return type is not " + typeof(T).FullName);
				return null;
			}

			return (T)res;
		}

		/// <summary>
		/// Пересоздать объект с новыми настройками
		/// </summary>
		/// <param name="uid">Идентификатор объекта</param>
		/// <param name="settings">Настройки объекта</param>
		public bool TuneObject(string uid, T settings)
		{
			var res = caller.ResultMethod(dstAddress, FactoryId, "TuneObject", uid, settings);
			// A failed call and a refused tune both read as false.
			if (res == null)
				return false;

			if (!(res is bool))
			{
				DigiException.AssertAndLog("Return type is not bool");
				return false;
			}

			return (bool)res;
		}

		/// <summary>
		/// Удалить объект из фабрики
		/// </summary>
		/// <param name="uid">Идентификатор объекта</param>
		public bool DeleteObject(string uid)
		{
			var res = caller.ResultMethod(dstAddress, FactoryId, "DeleteObject", uid);
			if (res == null)
				return false;

			if (!(res is bool))
			{
				DigiException.AssertAndLog("Return type is not bool");
				return false;
			}

			return (bool)res;
		}

		/// <summary>
		/// The remote FactoryFarm finds the real factory by this same id.
		/// </summary>
		public string UID => FactoryId;

		/// <summary>
		/// Пополнение списка известных типов для передачи
		/// </summary>
		/// <param name="types">Типы для пополнения</param>
		public void SetKnownTypes(IEnumerable<Type> types)
		{
			caller.AddKnownTypes(types);
		}

		/// <summary>
		/// Список известных типов для передачи
		/// </summary>
		public IEnumerable<Type> KnownTypes => caller.KnowTypes;
	}

	/// <summary>
	/// Объект удалённой фабрики, которую можно использовать в Presentation/Window , как обычную фабрику,
	/// а также, отслеживать в ней изменения
	/// </summary>
	/// <typeparam name="TObjSet">Тип объекта фабрики</typeparam>
	/// <typeparam name="TObjState">Тип состояния объекта фабрики</typeparam>
	/// <typeparam name="TFactSet">Тип настроек фабрики</typeparam>
	/// <typeparam name="TFactState">Тип состояния фабрики</typeparam>
	public class RemoteFactoryAdv<TObjSet, TObjState, TFactSet, TFactState>: RemoteFactory<TObjSet>, IManagedFactoryAdv<TObjSet, TObjState, TFactSet, TFactState>,
		IDisposable
		where TObjSet: class where TObjState: class where TFactSet: class where TFactState: class
	{
		/// <summary>
		/// Создаёт экземпляр объекта
		/// </summary>
		public RemoteFactoryAdv()
		{
			// Типы, обязательные для вызова удалённых функций
			caller.AddKnownType(typeof(TObjState));
			caller.AddKnownType(typeof(TFactSet));
			caller.AddKnownType(typeof(TFactState));

			// Notifications received by the caller are handed to OnEvent.
			caller.ExtEvtHandler = OnEvent;
		}

		private object locator(string id)
		{
			// Notifications addressed to any other factory find no target.
			if(id == FactoryId)
				return this;

			return null;
		}

		/// <summary>
		/// Обработчик событий от фабрики
		/// </summary>
		private IEvent OnEvent(IEvent incoming)
		{
			// DoCall dispatches to OnFactoryChanged or OnObjectChanged by the names FactoryFarm
			// sends. No reply event is returned.
			new EvtMethodCaller().DoCall(incoming, locator);
			return null;
		}
		
		/// <summary>
		/// Идетификатор фабрики в ObjectService-е
		/// </summary>
		public new string FactoryId
		{
			get { return base.FactoryId; }
			// This hides the base property, so the subscription is made only when FactoryId is set
			// through a RemoteFactoryAdv reference.
			set
			{
				base.FactoryId = value;
				// The old subscription is dropped first so that events for a previous FactoryId
				// stop arriving. For example, FactoryId "Clips" gives the topic
				// "evt_method_protocol:Clips".
				caller.Disconnect();
				caller.Subscribe("evt_method_protocol:" + FactoryId, "NOTIFY", "FactoryFarm", RemoteRecepient.Host );
			}
		}

		/// <summary>
		/// Событие об изменении объекта фабрики
		/// </summary>
		public event Action<string, TObjState> ObjectChanged;

		/// <summary>
		/// Событие об изменении фабрики
		/// </summary>
		public event Action<TFactState> FactoryChanged;

		/// <summary>
		/// Получить состояние объекта фабрики
		/// </summary>
		/// <param name="uid">Идентификатор объекта</param>
		/// <returns>Состояние объекта</returns>
		public TObjState GetObjState(string uid)
		{
			var res = caller.ResultMethod(dstAddress, FactoryId, "GetObjState", uid);
			if (res == null)
				return null;

			if (!(res is TObjState))
			{
				DigiException.AssertAndLog("Return type is not " + typeof(TObjState).FullName);
				return null;
			}

			return (TObjState)res;
		}

		/// <summary>
		/// Состояние фабрики
		/// </summary>
		public TFactState FactoryState
		{
			get
			{
				// Property accessors are called remotely by their accessor method names.
				var res = caller.ResultMethod(dstAddress, FactoryId, "get_FactoryState");
				if (res == null)
					return null;

				if (!(res is TFactState))
				{
					DigiException.AssertAndLog("Return type is not " + typeof(TFactState).FullName);
					return null;
				}

				return (TFactState)res;
			}
		}

		/// <summary>
		/// Настройки фабрики. Доступно на запись
		/// </summary>
		public TFactSet FactorySettings
		{
			get
			{
				var res = caller.ResultMethod(dstAddress, FactoryId, "get_FactorySettings");
				if (res == null)
					return null;

				if (!(res is TFactSet))
				{
					DigiException.AssertAndLog("Return type is not " + typeof(TFactSet).FullName);
					return null;
				}

				return (TFactSet) res;
			}

			set
			{
				// No result is checked, so a failed write goes unreported.
				caller.VoidMethod(dstAddress, FactoryId, "set_FactorySettings", value);
			}
		}

		/// <summary>
		/// Получаемое удалённое событие об изменении фабрики
		/// </summary>
		internal void OnFactoryChanged(object state)
		{
			// A null state also fails this test and is logged and dropped.
			if(!(state is TFactState))
			{
				DigiException.AssertAndLog("State type is not " + typeof(TFactState).FullName);
				return;
			}

			// With no subscribers, the notification is ignored.
			if (FactoryChanged != null)
				FactoryChanged((TFactState)state);
		}

		/// <summary>
		/// Получаемое удалённое событие об изменении объекта фабрики
		/// </summary>
		internal void OnObjectChanged(string obj_id, object state)
		{
			if (!(state is TObjState))
			{
				DigiException.AssertAndLog("State type is not " + typeof(TObjState).FullName);
				return;
			}

			if (ObjectChanged != null)
				ObjectChanged(obj_id, (TObjState)state);
		}

		/// <summary>
		/// Деинициализация объекта
		/// </summary>
		public void Dispose()
		{
			// This shuts down the caller, which both sends calls and receives notifications.
			caller.Shutdown();
		}

	}
}

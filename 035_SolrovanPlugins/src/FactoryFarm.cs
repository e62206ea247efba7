using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using D3API.Common;
using D3API.Common.Plugin;
using Solrovan.Events;

// ReSharper disable RedundantDelegateCreation

// ReSharper disable once CheckNamespace - Для всех частей Spot - "Solrovan.Plugins"
namespace Solrovan.Plugins
{
	/// <summary>
	/// Фабрика фабрик
	/// </summary>
	[Extender("KernelPlugins")]
	[DependsFrom(typeof(ExternalPlugin))]
	[System.ComponentModel.Browsable(false)]
	public class FactoryFarm: BasePlugin, IEventEndPoint, IUid, IUnique, IConfigPart
	{
		private IExtensionPoint ExtensionPoint;

		/// <summary>
		/// Фабрики, заведённые в Spot-е
		/// </summary>
		private IExtenderSet Extenders;

		/// <summary>
		/// Фабрики, заведённые в Spot-е.
		/// Отдельный список, нежели Extenders, из-за того, что с ним ещё создаётся объект FactoryObject,
		/// который привязывается к фабрике
		/// </summary>
		private List<FactoryObject> Factories;

		/// <summary>
		/// Создание Farm-ы фабрик
		/// </summary>
		public FactoryFarm()
		{
		}

		protected override void OnCreate()
		{
			// The open generic IManagedFactory<> lets factories of any object type register at
			// this extension point.
			ExtensionPoint = SolrovanEnvironment.PluginManagerImpl.DefineExtensionPoint("FactoryFarm", typeof(IManagedFactory<>));
		}

		/// <summary>
		/// Инициализация фабрики. На этом этапе, все фабрики уже заведены и прочитаны данные из конфигурации
		/// </summary>
		public void ConfigFinished()
		{
			// Extenders stays null until this point, and OnShutdown relies on that to tell whether
			// setup ran.
			Extenders = ExtensionPoint.CreateExtenders(Site.UniqueId);

			// Создание объекта обёртки для каждого фабричного объекта, для привязки к событиям
			Factories = new List<FactoryObject>();
			foreach(var extender in Extenders)
				Factories.Add(new FactoryObject(this, extender));
				
			// The bus is connected last, so incoming calls never reach FactoryLocator before
			// Extenders is filled.
			Events = D23Environment.EventManagerImpl.Connect(this, "FactoryFarm");
		}

		/// <summary>
		/// Деинициализация фабрик
		/// </summary>
		protected override void OnShutdown()
		{
			// If setup never ran, Factories and Events are null as well, so the whole teardown is
			// skipped.
			if(Extenders != null)
			{
				Extenders.Shutdown();
				Factories.Clear();
				ExtensionPoint.Shutdown();
				Events.Disconnect();
			}
		}

		public string EventEndPointName => Site.UniqueId;
		public bool OnAcceptEvent(IEvent evt)
		{
			// This always refuses, so the endpoint answers only through OnEvent.
			return false;
		}

		/// <summary>
		/// Обработка входящего события
		/// </summary>
		/// <param name="incoming">Входящее событие</param>
		/// <returns>Возвращает ответное событие (если есть)</returns>
		public IEvent OnEvent(IEvent incoming)
		{
			if (incoming.Type != "evt_method_protocol")
				return null;

			var caller = new EvtMethodCaller();
			var res = caller.DoCall(incoming, FactoryLocator);
			if (res != null)
			{
				// The runtime type of the result must be known before the reply event can carry
				// it.
				caller.AddKnownType(res.GetType());
				return caller.ReturnEvent(Site.UniqueId, incoming.Sender, res);
			}

			return null;
		}

		private object FactoryLocator(string id)
		{
			// The first factory with a matching UID wins, and null is returned when none matches.
			// Cast throws if an extender is not IUnique.
			return Extenders.Cast<IUnique>().FirstOrDefault(x => x.UID == id);
		}

		private IEventServerConnection Events;

		/// <summary>
		/// Фабрика, для совместимости с IUnique.
		/// Является объектом, который сидит на месте фаберов
		/// </summary>
		public string UID
		{
			// This fixed name matches the default recipient "FactoryFarm" used by RemoteFactory.
			get{ return "FactoryFarm"; }
			set { throw new NotSupportedException(); }
		}

		/// <summary>
		/// Передача события об изменении фабрики удалённому инициатору
		/// </summary>
		/// <param name="factory_uid">Идентификатор фабрики, при изменении состояния которой произошло событие</param>
		/// <param name="state">Состояние фабрики для передачи</param>
		internal void OnFactoryChange(string factory_uid, object state)
		{
			var caller = new EvtMethodCaller();
			// A null state throws here, before anything is sent.
			caller.AddKnownType(state.GetType());
			// The method name must match RemoteFactoryAdv.OnFactoryChanged, which the client side
			// invokes by name.
			caller.Notify(UID, factory_uid, "OnFactoryChanged", state);
		}

		/// <summary>
		/// Передача события об изменении объекта фабрики удалённому инициатору
		/// </summary>
		/// <param name="factory_uid">Идентификатор фабрики, в который изменился объект</param>
		/// <param name="obj_id">Идентификатор, объекта, в котором произошло изменение</param>
		/// <param name="state">Состояние объекта для передачи</param>
		internal void OnObjectChange(string factory_uid, string obj_id, object state)
		{
			var caller = new EvtMethodCaller();
			caller.AddKnownType(state.GetType());
			caller.Notify(UID, factory_uid, "OnObjectChanged", obj_id, state);
		}
	}

	/// <summary>
	/// Объект-обёртка фабрики (IManagedFactory), для связывания Farm и фабрики
	/// </summary>
	internal class FactoryObject
	{
		/// <summary>
		/// Объект фабрики
		/// </summary>
		public IUnique FactoryImpl;
		
		/// <summary>
		/// Владелец объекта (наверное, FactoryFarm)
		/// </summary>
		public FactoryFarm Owner;

		/// <summary>
		/// Событие изменения фабрики
		/// </summary>
		public void OnFactoryChange(object state)
		{
			Owner.OnFactoryChange(FactoryImpl.UID, state);
		}

		/// <summary>
		/// Событие изменения объекта, единственно для фабрик, поддерживающих IManagedFactoryAdv 
		/// </summary>
		public void OnObjectChange(string id, object state)
		{
			Owner.OnObjectChange(FactoryImpl.UID, id, state);
		}

		/// <summary>
		/// Есть ли IManagedFactoryAdv
		/// </summary>
		private bool IsAdvanced => FactoryImpl.GetType().IsTypeNestGenericInterface(typeof(IManagedFactoryAdv<,,,>));

		/// <summary>
		/// Создаёт объект-обёртку
		/// </summary>
		/// <param name="owner">Владелец</param>
		/// <param name="impl">Объект фабрики</param>
		public FactoryObject(FactoryFarm owner, object impl)
		{
			Owner = owner;
			FactoryImpl = (IUnique) impl;
			Subscribe();
		}

		/// <summary>
		/// Привязывает обработчик к событиям объекта
		/// </summary>
		private void Subscribe()
		{
			// A plain IManagedFactory has no change events to bind.
			if (!IsAdvanced)
				return;

			var evt = FactoryImpl.GetType().GetEvent("ObjectChanged", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			// Events are bound by reflection because their handler types depend on the factory's
			// type arguments. CreateDelegate binds OnObjectChange(string, object) to
			// Action<string, TObjState> because TObjState is a reference type. GetEvent returns
			// null for a missing event, which then throws here.
			evt.AddEventHandler(FactoryImpl, Delegate.CreateDelegate(evt.EventHandlerType, this, new Action<string, object>(OnObjectChange).Method));

			evt = FactoryImpl.GetType().GetEvent("FactoryChanged", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			evt.AddEventHandler(FactoryImpl, Delegate.CreateDelegate(evt.EventHandlerType, this, new Action<object>(OnFactoryChange).Method));
		}
	}
}

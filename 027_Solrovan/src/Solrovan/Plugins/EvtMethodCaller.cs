/*
 * Turns local method calls, property changes and collection changes into events, and turns such
 * events back into calls and changes. On the sending side, createEvent gets a blank event from the
 * shared event manager. CreateMethodCall or the CreateChange helpers serialize protocol objects
 * into named child nodes ("callee", "args", "property"), and the event is then fired, or sent with
 * a wait for the reply. On the receiving side, ProcessEvent, DoCall and DoSetProperty read those
 * nodes back, resolve the target object through a caller-supplied locator and apply the call or
 * change by reflection. One lazily created serializer serves both sides, and its known-type list
 * grows as target, argument and result types are registered.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Remoting.Messaging;

namespace Solrovan.Plugins
{
    public class EvtMethodCaller
    {
        /// <summary>
        /// Base type of every outgoing event; ReturnEvent replaces it, and notifyEvent appends the
        /// notified object's name to it.
        /// </summary>
        public const string EvtName = "evt_method_protocol";
        /// <summary>
        /// Receiver name given to every notification event in place of a concrete endpoint.
        /// </summary>
        public const string NameNotify = "NOTIFY";
        public const string NameCalle = "callee";
        public const string NameProperty = "property";
        public const string NameArgs = "args";

        private Solrovan.Serialization.VCSerializer _Serializer;
        /// <summary>
        /// Created on first read under _Sync, so concurrent first readers share one instance.
        /// AddKnownType and AddKnownTypes reach this getter while holding _SyncKnownTypes, so the
        /// lock order there is _SyncKnownTypes, then _Sync.
        /// </summary>
        private Solrovan.Serialization.VCSerializer Serializer
        {
            get
            {
                using (new TORBEVIA.Core.DbgLock(_Sync, null, 0L))
                {
                    if (_Serializer == null)
                        _Serializer = new Serialization.VCSerializer();
                    return _Serializer;
                }
            }
        }
        
        DelegateEventReceiver _eventReceiver;
        /// <summary>
        /// Created on first read with no receiver name and no notify thread name, unless the second
        /// constructor has already set it. Every sending method reads EventEndPointName from it, so
        /// the first send creates it.
        /// </summary>
        private DelegateEventReceiver eventReceiver
        {
            get {
                if (_eventReceiver == null)
                    _eventReceiver = new DelegateEventReceiver(OnEvent,null,null);
                return _eventReceiver;
            }
        }
        /// <summary>
        /// The getter above creates the receiver on demand, so the result rests on the receiver's
        /// own CheckConnection.
        /// </summary>
        public bool CheckConnection
        {
            get 
            {
                return eventReceiver != null && eventReceiver.CheckConnection;
            }
        }
        /// <summary>
        /// Handler handed to the receiver for incoming events. The external handler's return value
        /// becomes the reply, and with no handler set the reply is null.
        /// </summary>
        private Solrovan.Events.IEvent OnEvent(Solrovan.Events.IEvent incoming)
        {
            if (ExtEvtHandler != null)
                return ExtEvtHandler(incoming);
            return null; 
        }

        private object _Sync = new object();
        /// <summary>
        /// When false, VoidMethod and both result methods return at once without building an event;
        /// Notify and the change notifications do not check it.
        /// </summary>
        public bool CanSendEvents { get; set; } = true;


        private object _SyncKnownTypes = new object();

        public OnEventDelegate ExtEvtHandler;

        /// <summary>
        /// Gates registration of result types in DoRetCall and PrepareReturn and of the target's
        /// KnownTypeAttribute types in DoCall. DoSetProperty registers attribute types whether or
        /// not it is set.
        /// </summary>
        public bool AutomaticallyAddKnownTypes = true;

        /// <summary>
        /// Registers the return and property contracts on the shared serializer before any event is
        /// built.
        /// </summary>
        public EvtMethodCaller()
        {
            AddKnownType(typeof(MethodReturnProtocol));
            AddKnownType(typeof(PropertyIdentityProtocol));
        }
        /// <summary>
        /// Installs a receiver bound to the given receiver name and optional notify thread name, so
        /// the lazy default receiver is never created.
        /// </summary>
        public EvtMethodCaller(string receiver, string notify_thread_name = null) : this()
        {
            this._eventReceiver = new DelegateEventReceiver(OnEvent, receiver,notify_thread_name);
        }

        public void AddKnownType(Type type)
        {
               using (new TORBEVIA.Core.DbgLock(_SyncKnownTypes, null, 0L))
               { 
                    Serializer.AddKnownType(type); 
               }
        }

        public void AddKnownTypes(IEnumerable<System.Type> types)
        {
            using (new TORBEVIA.Core.DbgLock(_SyncKnownTypes, null, 0L))
            {
                Serializer.AddKnownTypes(types);
            }
        }
        public IEnumerable<Type> KnowTypes { get { return Serializer.KnownTypes; } }

        /// <summary>
        /// The event manager supplies a blank event, which gets the two addresses and the base type
        /// EvtName.
        /// </summary>
        private Solrovan.Events.IEvent createEvent(string sender, string receiver)
        {
            Solrovan.Events.IEvent result = D23Environment.EventManagerImpl.CreateDigiEvent();
            result.Receiver = receiver;
            result.Sender = sender;
            result.Type = EvtName;
            return result;
        }
        /// <summary>
        /// Builds the reply to a result call. The return value is serialized into the event root
        /// itself, not into a child node, and that root is where ResultMethod reads it back.
        /// </summary>
        public Solrovan.Events.IEvent ReturnEvent(string sender, string receiver, object ret)
        {
            Solrovan.Events.IEvent result = createEvent(sender, receiver);
            result.Type = "evt_retrun_protocol";
            PrepareReturn(result, ret);
            return result;
        }

        /// <summary>
        /// Example: notify_object "Pump1" gives the type "evt_method_protocol:Pump1", addressed to
        /// NOTIFY.
        /// </summary>
        private Solrovan.Events.IEvent notifyEvent(string notify_source,string notify_object)
        {
            Solrovan.Events.IEvent evt = createEvent(notify_source, NameNotify);
            evt.Type += ":" + notify_object;
            return evt;
        }

        /// <summary>
        /// Fire-and-forget call: the event carries this instance's endpoint as sender, and no reply
        /// is awaited.
        /// </summary>
        public void VoidMethod(string receiver,string instance, string method_name, params object[] args)
        {
            if (!CanSendEvents) return;
            Solrovan.Events.IEvent evt = createEvent(eventReceiver.EventEndPointName, receiver);
            CreateMethodCall(evt, instance, method_name, args);
            D23Environment.EventManagerImpl.FireEvent(evt);
        }

        /// <summary>
        /// Blocks in SendEvent with a fixed wait of 10000, then deserializes the reply root as
        /// MethodReturnProtocol. A missing reply and a failed deserialization both log and return
        /// null, so null does not tell a failure from a call that returned null.
        /// </summary>
        public object ResultMethod(string receiver,string instance, string method_name, params object[] args)
        {
            if (!CanSendEvents) return null;
            Solrovan.Events.IEvent evt = createEvent(eventReceiver.EventEndPointName, receiver);
            CreateMethodCall(evt, instance, method_name, args);
            Solrovan.Events.IEvent result_evt= D23Environment.EventManagerImpl.SendEvent(evt, 10000);
            if (result_evt == null)
            {
                Sys.DebugLog.DoDbgLog("ERR_MSG", "No replay for event", evt.Type, Sys.EVT_LOG_TYPE.VERBOSE);
                return null;
            }
            try
            {
                return Serializer.Deserialize<MethodReturnProtocol>(result_evt).MethodResult;
            }
            catch(Exception ex)
            {
                DigiException.AssertAndLog("Can't get result", ex);
                return null;
            }
        }

        /// <summary>
        /// Same flow as ResultMethod, except that the caller's timeout_ms is passed as the wait.
        /// </summary>
        public object ResultMethodWithTimeout(string receiver, int timeout_ms, string instance, string method_name, params object[] args)
        {
            if (!CanSendEvents) return null;
            Solrovan.Events.IEvent evt = createEvent(eventReceiver.EventEndPointName, receiver);
            CreateMethodCall(evt, instance, method_name, args);
            Solrovan.Events.IEvent result_evt = D23Environment.EventManagerImpl.SendEvent(evt, timeout_ms);
            if (result_evt == null)
            {
                Sys.DebugLog.DoDbgLog("ERR_MSG", "No replay for event", evt.Type, Sys.EVT_LOG_TYPE.VERBOSE);
                return null;
            }
            try
            {
                return Serializer.Deserialize<MethodReturnProtocol>(result_evt).MethodResult;
            }
            catch (Exception ex)
            {
                DigiException.AssertAndLog("Can't get result", ex);
                return null;
            }
        }

        /// <summary>
        /// Shared empty argument array passed to Invoke when a call has no args node.
        /// </summary>
        private static object[] noArgs = new object[] { };

        /// <summary>
        /// Sends a call as a notification. The sender is the given name rather than this endpoint,
        /// the event type carries the instance name, and CanSendEvents is not checked.
        /// </summary>
        public void Notify(string sender,string instance, string method_name, params object[] args)
        {
            Solrovan.Events.IEvent evt = notifyEvent(sender, instance);
            CreateMethodCall(evt, instance, method_name, args);
            D23Environment.EventManagerImpl.FireEvent(evt);
        }

        /// <summary>
        /// Writes the method identity under "callee", storing a null instance as an empty string.
        /// The args node is written only when args is not null; a params call with no arguments
        /// passes an empty array, so it still writes an args node holding an empty list.
        /// </summary>
        private void CreateMethodCall(IValueContainer root, string instance,string method_name, params object[] args)
        {
            MethodIdentityProtocol method_name_cont = new MethodIdentityProtocol()
            {
                InstanceId = instance == null ? string.Empty : instance,
                MethodName = method_name
            };
            Serializer.Serialize(method_name_cont, root.CreateNode(NameCalle, null));
            if (args != null)
            {
                MethodArgsProtocol args_cont = new MethodArgsProtocol()
                {
                    Args = new List<object>(args)
                };
                Serializer.Serialize(args_cont, root.CreateNode(NameArgs, null));
            }
        }

        /// <summary>
        /// The new value travels inside the identity object, so no args node is written, and
        /// DoSetProperty takes the missing args node as a plain property set.
        /// </summary>
        private void CreateChangeProperty(IValueContainer root, string instance, string property_name, object new_value)
        {
            PropertyIdentityProtocol args_cont = new PropertyIdentityProtocol()
            {
                InstanceId = instance,
                PropertyName = property_name,
                NewValue = new_value
            };
            Serializer.Serialize(args_cont, root.CreateNode(NameProperty, null));
        }
        /// <summary>
        /// Each element of new_value must itself be enumerable. Callers pass an IList such as
        /// NewItems as the single params element, and the nested loop flattens it. Example:
        /// NewItems {a, b} gives Args [a, b].
        /// </summary>
        private void CreateChangeCollection(IValueContainer root, string instance, string property_name, System.Collections.Specialized.NotifyCollectionChangedAction action, params object[] new_value)
        {
            PropertyIdentityProtocol args_cont = new PropertyIdentityProtocol()
            {
                InstanceId = instance,
                PropertyName = property_name,
                Action = action
            };
            Serializer.Serialize(args_cont, root.CreateNode(NameProperty, null));
            if (new_value!=null && new_value.Length > 0)
            {
                MethodArgsProtocol args = new MethodArgsProtocol()
                {
                    Args = new List<object>()
                };
                foreach (object items in new_value)
                    foreach (object o in (IEnumerable)items)
                        args.Args.Add(o);
                Serializer.Serialize(args, root.CreateNode(NameArgs, null));
            }
        }
        /// <summary>
        /// The runtime type of a non-null result is registered before serializing, so the
        /// serializer knows it when writing the object-typed MethodResult.
        /// </summary>
        private void PrepareReturn(IValueContainer root, object ret)
        {
            MethodReturnProtocol ret_cont = new MethodReturnProtocol();
            ret_cont.MethodResult = ret;
            if (AutomaticallyAddKnownTypes && ret!=null)
            {
                Serializer.AddKnownType(ret.GetType());
            }
            Serializer.Serialize(ret_cont, root);
        }
        /// <summary>
        /// Receiving side of a call: reads the callee node, resolves the target by InstanceId
        /// through locator, and registers any types an IKnownTypeSource target lists. Any failure
        /// is logged and then rethrown to the caller.
        /// </summary>
        public object DoCall(IValueContainer root,Func<string,object> locator)
        {
            try
            {
                IValueContainer cont_method_idenity = root.FindNode(NameCalle);
                if (cont_method_idenity == null)
                    throw new DigiException("No callee container");
                MethodIdentityProtocol method_id = (MethodIdentityProtocol)Serializer.Deserialize(cont_method_idenity, typeof(MethodIdentityProtocol));
                object target = locator(method_id.InstanceId);
                if (target == null)
                    throw new DigiException(string.Format("Can't locate instance with name {0} for method {1}", method_id.InstanceId, method_id.MethodName));
                IKnownTypeSource kts = target as IKnownTypeSource;
                if (kts != null)
                {
                    AddKnownTypes(kts.KnownTypes);
                }
                // Searches public and non-public instance methods by name only; reflection's
                // GetMethod throws AmbiguousMatchException when the name is overloaded.
                var method = target.GetType().GetMethod(method_id.MethodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (method == null)
                    throw new DigiException(string.Format("Can't locate method {1}  of instance {0}", method_id.InstanceId, method_id.MethodName));
                IValueContainer args_cont = root.FindNode(NameArgs);
                object[] args = noArgs;
                if (args_cont != null)
                {
                    // Registration happens before the arguments are deserialized, so the
                    // serializer knows the types named in the target's attributes when it reads
                    // them.
                    if (AutomaticallyAddKnownTypes)
                    {
                        AddKnownTypes(
                            from KnownTypeAttribute o in target.GetType().GetCustomAttributes(typeof(KnownTypeAttribute),false)
                            select o.Type
                            );
                    }
                    args = ((MethodArgsProtocol)Serializer.Deserialize(args_cont, typeof(MethodArgsProtocol))).Args.ToArray();
                }
                // Reflection's Invoke wraps an exception thrown by the target method in a
                // TargetInvocationException before it reaches the catch.
                return method.Invoke(target, args);
            }
            catch(Exception ex)
            {
                DigiException.AssertAndLog("Method call failed", ex);
                throw;
            }
        }
        /// <summary>
        /// Runs the call and wraps its result in a return event whose sender and receiver are left
        /// empty.
        /// </summary>
        public Solrovan.Events.IEvent DoRetCall(IValueContainer root, Func<string, object> locator)
        {
            object result = DoCall(root, locator);
            if (result != null && AutomaticallyAddKnownTypes)
            {
                AddKnownType(result.GetType());
            }
            return ReturnEvent("", "", result);
        }
        /// <summary>
        /// Receiving side of a property change. With no args node, the deserialized NewValue is
        /// assigned through the property setter. With an args node, the property is treated as a
        /// collection: its current value is read, and its public Remove method is called once per
        /// argument when Action is Remove, or its Add method for any other action. Errors are
        /// logged and swallowed here, unlike in DoCall.
        /// </summary>
        public void DoSetProperty(IValueContainer root, Func<string, object> locator)
        {
            try
            {
                IValueContainer prop_cont_identity = root.FindNode(NameProperty);
                if (prop_cont_identity == null)
                    throw new DigiException("No callee container");
                var prop_idenity = (PropertyIdentityProtocol) Serializer.Deserialize(prop_cont_identity, typeof(PropertyIdentityProtocol));
                object target = locator(prop_idenity.InstanceId);
                if (target == null)
                    throw new DigiException(string.Format("Can't locate instance with name {0} with property {1}", prop_idenity.InstanceId, prop_idenity.PropertyName));
             
                IKnownTypeSource kts = target as IKnownTypeSource;
                if (kts!=null)
                {
                    AddKnownTypes(kts.KnownTypes);
                }

                var prop_info = target.GetType().GetProperty(prop_idenity.PropertyName,BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (prop_info == null)
                    throw new DigiException(string.Format("Can't locate property {1}  of instance {0}", prop_idenity.InstanceId, prop_idenity.PropertyName));

                IValueContainer args_cont = root.FindNode(NameArgs);
                if (args_cont != null)
                {
                    // Attribute types are registered here whether or not
                    // AutomaticallyAddKnownTypes is set.
                    AddKnownTypes(
               from KnownTypeAttribute o in target.GetType().GetCustomAttributes(typeof(KnownTypeAttribute), false)
               select o.Type
               );
                    object[] args = ((MethodArgsProtocol)Serializer.Deserialize(args_cont, typeof(MethodArgsProtocol))).Args.ToArray();
                    object prop = prop_info.GetValue(target);
                    // Example: Action Remove with args [a, b] calls prop.Remove(a), then
                    // prop.Remove(b).
                    var met = prop.GetType().GetMethod(prop_idenity.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove ? "Remove" : "Add");
                    foreach(object arg in args)
                        met.Invoke(prop, new object[] { arg });
                }
                else
                    prop_info.SetValue(target,prop_idenity.NewValue);


            }catch(Exception ex)
            {
                DigiException.AssertAndLog("Set Property", ex);
            }
        }

        /// <summary>
        /// A callee node wins over a property node when both are present. The call's return value
        /// is dropped, and an event with neither node does nothing.
        /// </summary>
        public void ProcessEvent(IValueContainer root,Func<string,object> locator)
        {
            if (root.FindNode(NameCalle) != null)
                DoCall(root, locator);
            else
            if (root.FindNode(NameProperty) != null)
                DoSetProperty(root, locator);
        }
        #region Property Notification

        /// <summary>
        /// Forwards to the receiver, creating the default receiver first if none exists.
        /// </summary>
        public void Subscribe(string evt, string receiver, string sender, string host)
        {
            eventReceiver.Subscribe(evt, receiver, sender, host);
        }

        /// <summary>
        /// Sends a property change to NOTIFY under the base type EvtName. Extended args supply the
        /// instance id and the value directly. Otherwise the sender must implement IUnique, and the
        /// value is read from its public property of that name by reflection. CanSendEvents is not
        /// checked.
        /// </summary>
        public void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Solrovan.Events.IEvent evt = createEvent(eventReceiver.EventEndPointName, NameNotify);
            PropertyChangedExtendedEventArgs extargs = e as PropertyChangedExtendedEventArgs;
            if (extargs!=null)
                CreateChangeProperty(evt, extargs.InstanceID, e.PropertyName, extargs.NewValue);
            else // try get property from the object
            {
                IUnique isun = sender as IUnique;
                if (!(isun is IUnique))
                    throw new DigiException("Cast sender to IUnique was unsuccesfull");
                CreateChangeProperty(evt, isun.UID, e.PropertyName, sender.GetType().GetProperty(e.PropertyName).GetValue(sender));
            }
          
            D23Environment.EventManagerImpl.FireEvent(evt);
        }

        /// <summary>
        /// Only extended args are forwarded; plain collection events return without sending. Added
        /// items go out as an Add change and removed items as a Remove change. Example: a Replace
        /// carrying one new and one old item fires two events, Add first, then Remove. With neither
        /// list set, as in a Reset, an event with no property node is fired, and ProcessEvent
        /// ignores it.
        /// </summary>
        public void OnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            NotifyCollectionChangedExtendedEventArgs extargs = e as NotifyCollectionChangedExtendedEventArgs;
            if (extargs == null)
                return;
            Solrovan.Events.IEvent evt = createEvent(eventReceiver.EventEndPointName, NameNotify);
            if (e.NewItems != null)
                CreateChangeCollection(evt, extargs.InstanceID, extargs.PropertyName, System.Collections.Specialized.NotifyCollectionChangedAction.Add, e.NewItems);
            if (e.OldItems != null)
            {
                // The receiver applies one change an event, so removed items go in an event of their own.
                if (e.NewItems != null)
                {
                    D23Environment.EventManagerImpl.FireEvent(evt);
                    evt = createEvent(eventReceiver.EventEndPointName, NameNotify);
                }
                CreateChangeCollection(evt, extargs.InstanceID, extargs.PropertyName, System.Collections.Specialized.NotifyCollectionChangedAction.Remove, e.OldItems);
            }
            D23Environment.EventManagerImpl.FireEvent(evt);
        }


        /// <summary>
        /// Assigns and notifies only when the default equality comparer finds the values different;
        /// otherwise it returns false and sends nothing. CallerMemberName fills property_name with
        /// the calling member's name.
        /// </summary>
        public virtual bool SetProperty<T>(ref T field, T new_value,string instance_id, [System.Runtime.CompilerServices.CallerMemberName]string property_name=null)
        {
            if (EqualityComparer<T>.Default.Equals(field, new_value)) return false;
            field = new_value;
            OnPropertyChanged(this, new PropertyChangedExtendedEventArgs(property_name, instance_id, new_value));
            return true;
        }
        /// <summary>
        /// Wraps a standard collection event in the extended type, keeping the items and indexes
        /// that each action carries. If the action's item lists are missing, or the action is not
        /// Remove, Add, Replace or Move, it falls back to args holding only the action, instance id
        /// and property name.
        /// </summary>
        public NotifyCollectionChangedExtendedEventArgs TranslateToCollectionChangedExtended(System.Collections.Specialized.NotifyCollectionChangedEventArgs e, string instance_id, string property_name)
        {
            NotifyCollectionChangedExtendedEventArgs result = null;
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
            {
                if (e.OldItems != null)
                    result = new NotifyCollectionChangedExtendedEventArgs(e.Action, e.OldItems, e.OldStartingIndex, instance_id, property_name);
            }
           else if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                if (e.NewItems != null)
                    result = new NotifyCollectionChangedExtendedEventArgs(e.Action, e.NewItems, e.NewStartingIndex, instance_id,property_name);
            }
            else if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
            {
                if (e.OldItems != null && e.NewItems!=null)
                       result = new NotifyCollectionChangedExtendedEventArgs(e.Action,e.OldItems,e.NewItems,e.NewStartingIndex, instance_id, property_name);
            }
            else if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Move)
            {
                if (e.NewItems != null)
                    result = new NotifyCollectionChangedExtendedEventArgs(e.Action, e.NewItems , e.NewStartingIndex, e.OldStartingIndex, instance_id, property_name);
            }
            if (result == null)
                result = new NotifyCollectionChangedExtendedEventArgs(e.Action, instance_id, property_name);
            return result;

        }
        #endregion
        #region Shutdown

        /// <summary>
        /// Acts only on a receiver that already exists, so it never creates one through the lazy
        /// property.
        /// </summary>
        public void Disconnect()
        {
            if (_eventReceiver != null)
                _eventReceiver.Disconnect();
        }
        /// <summary>
        /// Does the same as Disconnect.
        /// </summary>
        public void Shutdown()
        {
            if (_eventReceiver != null)
                _eventReceiver.Disconnect();
        }
        #endregion
    }
}

namespace Solrovan.Events
{
		/// <summary>
		/// Static facade over IEventManager. Implementation must be set, normally by
		/// D23Environment.Init, before any call.
		/// </summary>
		public sealed class EventManager
		{
				public static IEventManager Implementation = null;

				public static string HostName
				{
						get { return Implementation.HostName; }
				}

				public static IEvent CreateDigiEvent()
				{
						return Implementation.CreateDigiEvent();
				}

				public static bool FireEvent(IEvent evt)
				{
						return Implementation.FireEvent(evt);
				}

				public static IEvent SendEvent(IEvent evt)
				{
						// Waits with a fixed timeout argument of 10000; the unit is decided by the
						// implementation.
						return Implementation.SendEvent(evt, 10000);
				}

				public static IEventServerConnection Connect(IEventEndPoint target, string notification_thread_name)
				{
						return Implementation.Connect(target, notification_thread_name);
				}

				/// <summary>
				/// One-argument form: the end point's name names the notification thread.
				/// </summary>
				public static IEventServerConnection Connect(IEventEndPoint target)
				{
						return Implementation.Connect(target, target.EventEndPointName);
				}

				public static void DisableLog(string evt_type, string sender, string receiver)
				{
						Implementation.DisableLog(evt_type, sender, receiver);
				}

				/// <summary>
				/// One-argument form: the type is not logged whoever sends or receives it.
				/// </summary>
				public static void DisableLog(string evt_type)
				{
						Implementation.DisableLog(evt_type, null, null);
				}
		}
}

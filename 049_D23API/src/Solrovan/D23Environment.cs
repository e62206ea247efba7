/*
 * Installs EventManagerImpl and DebugLogImpl into the static EventManager and DebugLog facades;
 * set both before the first Init, since later calls return at once.
 */
using Solrovan.Events;
using Solrovan.Sys;

namespace Solrovan
{
		public static class D23Environment
		{
				private static bool Initialized = false;
				public static IEventManager EventManagerImpl = null;
				public static IDebugLog DebugLogImpl = null;

				public static void Init()
				{
						if (Initialized == true)
								return;

						EventManager.Implementation = EventManagerImpl;
						DebugLog.Implementation = DebugLogImpl;

						Initialized = true;
				}
		}
}

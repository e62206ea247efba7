/*
 * Lazily builds one instance per requested type through the supplied factory and caches it, so
 * repeated GetService calls for a type return the same object. Dispose empties the cache and
 * disposes each cached instance that implements IDisposable; after that GetService throws
 * ObjectDisposedException.
 */
using System;
using System.Collections.Generic;

namespace D23API
{
	public class ServiceProvider : IServiceProvider, IDisposable
	{
		private readonly IServiceFactory _serviceFactory;

		private readonly System.Collections.Concurrent.ConcurrentDictionary<Type, object> _servicesDictionary = 
			new System.Collections.Concurrent.ConcurrentDictionary<Type, object>();

		private readonly object _lock = new object();
		private bool _isDisposed;

		public ServiceProvider(IServiceFactory service_factory)
		{
			this._serviceFactory = service_factory;
		}

		public object GetService(Type service_type)
		{
			if (_isDisposed) throw new ObjectDisposedException(GetType().Name);
			if (service_type == null) throw new ArgumentNullException("service_type");

			object service;
			if (_servicesDictionary.TryGetValue(service_type, out service)) return service;
			
			// Double-checked: the lock keeps two threads from constructing the same type at once,
			// and the second lookup returns an instance that was added while this thread waited.
			lock (_lock)
			{
				if (_servicesDictionary.TryGetValue(service_type, out service)) return service;

				if (_serviceFactory == null) return null;
                service = _serviceFactory.Construct(service_type);
                // A null from the factory is not cached, so the next request for that type asks
                // the factory again.
                if (service != null && _servicesDictionary.TryAdd(service_type, service)) return service;
			}

			return null;
		}

		public void Dispose()
		{
			if (_isDisposed) return;

			_isDisposed = true;

			foreach (var serviceInstancePair in _servicesDictionary)
			{
				object removedItem;
				if(!_servicesDictionary.TryRemove(serviceInstancePair.Key, out removedItem))
				{
					Solrovan.DigiException.AssertAndLog($"Couldn't remove service instance {serviceInstancePair.Key.Name}");
					continue;
				}

				var instanceToDispose = serviceInstancePair.Value as IDisposable;
				instanceToDispose?.Dispose();
			}
		}
	}
}

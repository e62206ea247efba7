/*
 * Registers exported types and builds instances of them on request through reflection, keeping one
 * shared instance for exports marked as singletons. AddExport stores a factory per exported type;
 * Import looks up that factory and calls it, and the singleton factory caches its result in the
 * export's record so later imports get the same object. Dispose disposes each cached singleton
 * that implements IDisposable and clears the registry, after which AddExport is ignored.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Solrovan.Helpers;

namespace Solrovan.Plugins
{
    public class CompositionManager : IDisposable
    {
        public void AddExport(Exporting exporting, Type creating_type)
        {
            if (IsDisposed) return;
            var exporting_type = exporting.ExportType;
            Func<object> factory;
            if (exporting.Singleton)
            {
                factory = ()=>CreateSingleton(exporting_type, creating_type);
            }
            else
            {
                factory = () => CreateWithImports(creating_type);
            }

            var einfo = new ExportInfo
                        {
                            ExportingType = exporting.ExportType,
                            IsSingleton = exporting.Singleton,
                            Factory = factory,
                            CreatingType = creating_type,
                        };

            // Each exported type may be registered once; a second registration throws and names
            // the type registered first.
            if (!Exports.TryAdd(exporting_type, einfo))
            {
                var existing_einfo = Exports[exporting_type];
                throw new DigiAssException(string.Format("Such type is already exported, multiple exports of same type is not allowed\nPrevious exporter: {0}",existing_einfo.CreatingType.FullName));
            }
        }

        /// <summary>
        /// Returns the cached instance after the first call; a type no longer in the registry
        /// yields null.
        /// </summary>
        private object CreateSingleton(Type exporting_type, Type creating_type)
        {
            ExportInfo einfo;
            if (!Exports.TryGetValue(exporting_type, out einfo)) return null;
            if (einfo.SingletonInstance != null) return einfo.SingletonInstance;

            var singleton = CreateWithImports(creating_type);
            einfo.SingletonInstance = singleton;
            return singleton;
        }
        private object CreateWithImports(Type type)
        {
            var constructors = type.GetConstructors();
            // Requires exactly one public constructor and invokes it with no arguments, so that
            // constructor must take no parameters or Invoke throws.
            if (constructors.Count() != 1) 
                throw new DigiAssException("Exporting class should has only one public constructor");

            var constructor = constructors.Single();

            var parameters = constructor.GetParameters();
            var result = constructor.Invoke(new object[0]);
            SatisfyImports(result);

            return result;
        }

        private void SatisfyImports(object obj)
        {
        }

        public object Import(Type importing)
        {
            ExportInfo einfo;
            if (!Exports.TryGetValue(importing, out einfo))
            {
                return null;
            }

            // The singleton factory already stores the instance in einfo; later calls reach the
            // factory too, which then returns the cached instance.
            if (einfo.IsSingleton && einfo.SingletonInstance == null)
            {
                return einfo.SingletonInstance = einfo.Factory();
            }

            //none singleton or first call
            return einfo.Factory();
        }

        /// <summary>
        /// Non-singleton instances are not tracked, so only singletons are disposed here.
        /// </summary>
        public void Dispose()
        {
            if (IsDisposed) return;
            IsDisposed = true;
            foreach (var pair in Exports)
            {
                // ReSharper disable SuspiciousTypeConversion.Global
                if (pair.Value.SingletonInstance is IDisposable)
                // ReSharper restore SuspiciousTypeConversion.Global
                    ((IDisposable)pair.Value.SingletonInstance).Dispose();
            }
            Exports.Clear();
        }
        /// <summary>
        /// A concurrent dictionary, so registrations and lookups may come from several threads.
        /// </summary>
        ConcurrentDictionary<Type, ExportInfo> Exports = new ConcurrentDictionary<Type, ExportInfo>();
        private bool IsDisposed;
    }
}

// Stand-in for Unity's Microsoft.Practices.Unity.UnityContainer: type mappings, lifetimes and
// registered instances, looked up in the container and then its parents; a concrete type is built
// through its constructor with the most parameters, each resolved from the container (the container
// itself for IUnityContainer). As in Unity 2/3, the lifetime of a mapping belongs to the type mapped
// to, so resolving that type gives the same object. Disposing a container disposes its children and
// the objects its lifetimes hold.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Microsoft.Practices.Unity
{
    public class UnityContainer : IUnityContainer
    {
        private readonly UnityContainer _parent;
        private readonly Dictionary<Type, Type> _mappings = new Dictionary<Type, Type>();
        private readonly Dictionary<Type, LifetimeManager> _lifetimes = new Dictionary<Type, LifetimeManager>();
        private readonly List<UnityContainer> _children = new List<UnityContainer>();
        private bool _disposed;

        public UnityContainer()
        {
        }

        private UnityContainer(UnityContainer parent)
        {
            _parent = parent;
        }

        public IUnityContainer Parent => _parent;

        public IUnityContainer RegisterType<T>(LifetimeManager lifetime_manager)
        {
            return Register(typeof(T), typeof(T), lifetime_manager);
        }

        public IUnityContainer RegisterType<TFrom, TTo>(LifetimeManager lifetime_manager) where TTo : TFrom
        {
            return Register(typeof(TFrom), typeof(TTo), lifetime_manager);
        }

        public IUnityContainer RegisterInstance<T>(T instance)
        {
            var lifetime = new ContainerControlledLifetimeManager();
            lifetime.SetValue(instance);
            return Register(typeof(T), typeof(T), lifetime);
        }

        private IUnityContainer Register(Type from, Type to, LifetimeManager lifetime_manager)
        {
            _mappings[from] = to;
            if (lifetime_manager != null)
                _lifetimes[to] = lifetime_manager;
            return this;
        }

        public T Resolve<T>()
        {
            return (T)Resolve(typeof(T));
        }

        public object Resolve(Type type)
        {
            if (type == typeof(IUnityContainer) || type == typeof(UnityContainer))
                return this;
            var target = Find(c => c._mappings, type) ?? type;
            var lifetime = Find(c => c._lifetimes, target);
            var existing = lifetime?.GetValue();
            if (existing != null)
                return existing;
            var built = Build(target);
            lifetime?.SetValue(built);
            return built;
        }

        private TValue Find<TValue>(Func<UnityContainer, Dictionary<Type, TValue>> table, Type key) where TValue : class
        {
            for (var container = this; container != null; container = container._parent)
            {
                TValue value;
                if (table(container).TryGetValue(key, out value))
                    return value;
            }
            return null;
        }

        private object Build(Type type)
        {
            if (type.IsAbstract || type.IsInterface)
                throw new InvalidOperationException("Resolution of " + type.FullName + " failed: it is not a concrete type and nothing is mapped to it");
            var constructor = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public)
                                  .OrderByDescending(c => c.GetParameters().Length).FirstOrDefault();
            if (constructor == null)
                throw new InvalidOperationException("Resolution of " + type.FullName + " failed: it has no public constructor");
            var arguments = constructor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray();
            return constructor.Invoke(arguments);
        }

        public IUnityContainer CreateChildContainer()
        {
            var child = new UnityContainer(this);
            _children.Add(child);
            return child;
        }

        public void Dispose()
        {
            if (_disposed)
                return;
            _disposed = true;
            foreach (var child in _children.ToArray().Reverse())
                child.Dispose();
            _children.Clear();
            foreach (var lifetime in _lifetimes.Values.OfType<IDisposable>().Reverse())
                lifetime.Dispose();
            _lifetimes.Clear();
            _parent?._children.Remove(this);
        }
    }
}

// Stand-in for Unity's Microsoft.Practices.Unity.IUnityContainer, with the members the program
// calls (Unity has them partly as extension methods).
using System;

namespace Microsoft.Practices.Unity
{
    public interface IUnityContainer : IDisposable
    {
        IUnityContainer Parent { get; }

        IUnityContainer RegisterType<T>(LifetimeManager lifetime_manager);

        IUnityContainer RegisterType<TFrom, TTo>(LifetimeManager lifetime_manager) where TTo : TFrom;

        IUnityContainer RegisterInstance<T>(T instance);

        T Resolve<T>();

        object Resolve(Type type);

        IUnityContainer CreateChildContainer();
    }
}

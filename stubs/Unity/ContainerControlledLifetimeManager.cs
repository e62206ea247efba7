// Stand-in for Unity's Microsoft.Practices.Unity.ContainerControlledLifetimeManager: one object for
// the container that registered it (and its children), disposed with that container.
using System;

namespace Microsoft.Practices.Unity
{
    public class ContainerControlledLifetimeManager : LifetimeManager, IDisposable
    {
        private object _value;

        public override object GetValue()
        {
            return _value;
        }

        public override void SetValue(object new_value)
        {
            _value = new_value;
        }

        public override void RemoveValue()
        {
            var disposable = _value as IDisposable;
            _value = null;
            disposable?.Dispose();
        }

        public void Dispose()
        {
            RemoveValue();
        }
    }
}

// Stand-in for Unity's Microsoft.Practices.Unity.LifetimeManager: holds the object a registration
// gives out, or nothing when each resolve builds a new one.
namespace Microsoft.Practices.Unity
{
    public abstract class LifetimeManager
    {
        public abstract object GetValue();

        public abstract void SetValue(object new_value);

        public abstract void RemoveValue();
    }
}

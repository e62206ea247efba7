/*
 * Copies another object's values into this instance through its setters.
 */
namespace MatrixConfigurator.Model
{
    interface ISetValues<T>
    {
        void SetValues(T values);
    }
}

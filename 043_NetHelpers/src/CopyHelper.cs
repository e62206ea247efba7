/*
 * Declares copy-mode values and a contract for copying state from another instance.
 */
namespace NetHelpers
{
    public enum CopyFromMethods
    {
        Assign,
        Clone,
        DoNotCopy
    }

    public interface ICopyFrom<T> where T : class
    {
        void CopyFrom( T source );
    }
}

// Stand-in for Wintellect.PowerCollections.BinaryPredicate<T> (PowerCollections is not served):
// a relation between two items.
namespace Wintellect.PowerCollections
{
    public delegate bool BinaryPredicate<T>(T item1, T item2);
}

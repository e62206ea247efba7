/*
 * Adds a settable Title to an item with a string UID.
 */
namespace Solrovan
{
    public interface INamedUnique : IUnique
    {
        string Title { get; set; }
    }
}

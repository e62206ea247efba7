/*
 * Exposes a read-only string UID that identifies an item.
 */
namespace Solrovan
{
    public interface IUnique
    { 
        string UID { get; }
    }
}

/*
 * Load reads one container node; Save writes a child under a parent.
 */
using Solrovan;

namespace MatrixConfigurator.Model
{
    public interface IValueContainerHelper
    {
        void Load(IValueContainer currentNode);
        void Save(IValueContainer parentNode);
    }
}

/*
 * An observable collection of playing buttons, serialized as a collection under the IPlayingState
 * contract name.
 */
using System.Runtime.Serialization;

namespace NJM
{
    using NJM.Model;
    using System.Collections.ObjectModel;

    [CollectionDataContract(Namespace = "solrovan.ru/factorylib", Name = "IPlayingState")]
    public class CommonJmPlayingState : ObservableCollection<IPlayingButton>, IPlayingState
    {
    }
}

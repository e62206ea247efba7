using System.Collections.Generic;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// The meters windows want from the matrix: items are added and removed per owner, Subscribe sends the list.
    /// </summary>
    public interface ISubscribeMeter : IReplyEvent
    {
        void AddToSubscribe(List<ICustomItem> items);
        void RemoveFromSubscribe(List<ICustomItem> items);
        void Subscribe();

        event CustomItemEvent OnSubscribeItems;
    }
}

using System.Collections.Generic;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// Takes the matrix's answers for the items of one kind and raises them as events.
    /// </summary>
    public interface IReplyEvent
    {
        void ReplyValue(ICustomItem item);
        void ReplyValues(List<ICustomItem> items);
        void ReplyTimeout(ICustomItem item);
        void ReplyError(ICustomItem item, IReplyError error);
        void ReplyItemsLoaded(ICustomItemEntity entity);

        event ReplyEvent OnReplyValue;
        event ReplyEvents OnReplyValues;
        event ReplyEvent OnReplyTimeout;
        event ReplyErrorEvent OnReplyError;
        event CustomItemEvent OnReplyItemsLoaded;
    }
}

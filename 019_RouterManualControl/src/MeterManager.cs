using System.Collections.Generic;
using MatrixTypes;
using D3API.Common.Generic;

namespace RouterManualControl
{
    /// <summary>
    /// The meters that the meters windows want: each window adds and removes its own items (by
    /// OwnerId), Subscribe hands the whole list to the matrix control, and the matrix's meter
    /// events come back through ReplyItemsLoaded.
    /// </summary>
    public class MeterManager : CustomItemEntity, ISubscribeMeter
    {
        public event CustomItemEvent OnSubscribeItems;
        public event ReplyEvent OnReplyValue;
        public event ReplyEvents OnReplyValues;
        public event ReplyEvent OnReplyTimeout;
        public event ReplyErrorEvent OnReplyError;
        public event CustomItemEvent OnReplyItemsLoaded;

        public void AddToSubscribe(List<ICustomItem> items)
        {
            Items.AddRange(items);
        }

        /// <summary>
        /// Removes the items of the same pin and owner.
        /// </summary>
        public void RemoveFromSubscribe(List<ICustomItem> items)
        {
            foreach (ICustomItem item in items)
            {
                IMeterItem meter = item as IMeterItem;
                Items.RemoveAll(x => x.Id == item.Id &&
                    (meter == null || !(x is IMeterItem) || ((IMeterItem)x).OwnerId == meter.OwnerId));
            }
        }

        public void Subscribe()
        {
            if (OnSubscribeItems != null)
                OnSubscribeItems(this);
        }

        public void ReplyValue(ICustomItem item)
        {
            if (OnReplyValue != null)
                OnReplyValue(item);
        }

        public void ReplyValues(List<ICustomItem> items)
        {
            if (OnReplyValues != null)
                OnReplyValues(items);
        }

        public void ReplyTimeout(ICustomItem item)
        {
            if (OnReplyTimeout != null)
                OnReplyTimeout(item);
        }

        public void ReplyError(ICustomItem item, IReplyError error)
        {
            if (OnReplyError != null)
                OnReplyError(item, error);
        }

        /// <summary>
        /// Meter values are passed on as they come; the subscription list stays as it is.
        /// </summary>
        public void ReplyItemsLoaded(ICustomItemEntity entity)
        {
            if (OnReplyItemsLoaded != null)
                OnReplyItemsLoaded(entity);
        }
    }
}

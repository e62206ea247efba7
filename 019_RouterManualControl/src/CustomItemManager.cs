/*
 * Keeps the current list of custom items and turns requests into events: LoadItems clears the list
 * and raises OnTryLoadItems, and the save and execute methods pass items on to their events.
 * Results come back through ReplyItemsLoaded, which replaces the whole list for Reply or merges
 * item by item for Notify. ReplyTimeout and ReplyError are only forwarded to their events.
 * Subclasses such as CustomSettingManager override the request methods to call a control directly.
 */
using System;
using System.Collections.Generic;
using MatrixTypes;
using Solrovan;
using D3API.Common.Generic;

namespace RouterManualControl
{
	public class CustomItemManager:ICustomItemManager
	{
		public virtual ThreadSafeList<ICustomItem> Items {
			get { return items; }
			set { items = value; }
		}

		public virtual Dictionary<string, object> CustomParams {
			get { return customParams; }
			set { customParams = value; }
		}

		private ThreadSafeList<ICustomItem> items = new ThreadSafeList<ICustomItem>();
		
		private Dictionary<string, object> customParams = new Dictionary<string, object>();
		
		public virtual ICustomItem Find(string id)
		{
			return items.Find(delegate(ICustomItem item) 
			                  {
			                  	return item.Id == id;
			                  });
		}
		
		public virtual bool Exists(Predicate<ICustomItem> predicate)
		{
			return items.Exists(predicate);
		}
		
		private EventType eventType;
		
        public virtual EventType EventType 
        {
			get { return eventType; }
			set { eventType = value; }
		}
		
		
        #region ICustomItemManager Members 

        /// <summary>
        /// The list is emptied before OnTryLoadItems fires, so a handler that fills Items during
        /// the call never mixes with old entries; without a handler the list stays empty.
        /// </summary>
        public virtual void LoadItems() 
		{
			items.Clear();
			if (OnTryLoadItems != null)
			{
				OnTryLoadItems(this);
			}
        }

        public virtual void TrySaveItem(ICustomItem item) 
		{
			if (OnTrySaveItem != null)
			{
				OnTrySaveItem(item);
			}
        }

        /// <summary>
        /// The parameter hides the items field, so only the caller's list is passed on.
        /// </summary>
        public virtual void TrySaveItems(List<ICustomItem> items) 
		{
			if (OnTrySaveItems != null)
			{
				OnTrySaveItems(items);
			}
        }

        public event CustomItemEvent OnTryLoadItems;
        public event UpdateCustomEvent OnTrySaveItem;
        public event UpdateCustomEvents OnTrySaveItems;
        public event ExecuteCustomItem OnExecute;

        public virtual void ExecuteItem(ICustomItem item) 
		{
			if (OnExecute != null)
			{
				OnExecute(item);
			}
        }

        #endregion

        #region IReplyEvent Members

        /// <summary>
        /// Both reply hooks do nothing here; OnReplyValues is never raised in this class, and
        /// OnReplyValue is raised only from NotifyCheck.
        /// </summary>
        public virtual void ReplyValue(ICustomItem item) 
		{
        }

		public void ReplyValues(List<ICustomItem> items) 
		{
        }

        public virtual void ReplyTimeout(ICustomItem item) 
		{
			if (OnReplyTimeout != null)
			{
				OnReplyTimeout(item);
			}
        }

		public virtual void ReplyError(ICustomItem item, IReplyError error)
		{
			if (OnReplyError != null)
			{
				OnReplyError(item, error);
			}
		}
		
		/// <summary>
		/// eventType is stored even for values other than Reply and Notify, which leave the list
		/// untouched.
		/// </summary>
		public virtual void ReplyItemsLoaded(ICustomItemEntity entity)
		{
			eventType = entity.EventType;
			switch (eventType)
			{
				case RouterManualControl.EventType.Reply:
					ReplyCheck(entity);
					break;
				case RouterManualControl.EventType.Notify:
					NotifyCheck(entity);
					break;
			}
		}

        public event ReplyEvent OnReplyValue;
        public event ReplyEvents OnReplyValues;
        public event ReplyEvent OnReplyTimeout;
        public event ReplyErrorEvent OnReplyError;
        public event CustomItemEvent OnReplyItemsLoaded;
        
		#endregion

		private void ReplyCheck(ICustomItemEntity entity)
		{
			items.Clear();
			items.AddRange(entity.Items.Collections());
			if (OnReplyItemsLoaded != null)
			{
				OnReplyItemsLoaded(this);
			}
		}
		
		/// <summary>
		/// Each incoming item must implement ICustomItemDeleted, or an exception stops the loop
		/// partway with earlier items already applied. An unknown id not marked deleted is added, a
		/// known id marked deleted is removed, a known id not deleted replaces the old entry in
		/// place, and an unknown deleted id changes nothing.
		/// </summary>
		private void NotifyCheck(ICustomItemEntity entity)
		{
            foreach (ICustomItem cusItem in entity.Items)
            {
	            var deleteTester = cusItem as ICustomItemDeleted;
	            if (deleteTester == null)
	            {
		            throw new global::Solrovan.DigiAssException( "ICustomItemDeleted could not be null" );
	            }
	            
                ICustomItem item = Find(cusItem.Id);
				if (item == null && !deleteTester.Deleted)
				{
					items.Add(cusItem);
				}
				else if (item != null && deleteTester.Deleted)
				{
					items.Remove(item);
				}
				else if (item != null && !deleteTester.Deleted)
				{
					int index = items.IndexOf(item);
					// Skips the replacement if the found item is no longer in the list.
					if (index != -1)
					{
						items[index] = cusItem;
					}
				}
				// Raised for every incoming item, including deleted ones and ones that changed
				// nothing.
				if (OnReplyValue != null)
				{
					OnReplyValue(cusItem);
				}
			}
		}
	}
}

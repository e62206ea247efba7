/*
 * Carries a batch of custom items together with an EventType and a dictionary of extra parameters,
 * the shape CustomItemManager.ReplyItemsLoaded reads to decide between replacing and merging its
 * own list.
 */
using System;
using System.Collections.Generic;
using MatrixTypes;
using D3API.Common.Generic;

namespace RouterManualControl
{  
	public class CustomItemEntity : ICustomItemEntity
	{
		public CustomItemEntity()
		{
			
		}
		
		/// <summary>
		/// Compares Id with the string == operator, so matching is ordinal and case-sensitive.
		/// </summary>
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
		
		private ThreadSafeList<ICustomItem> items = new ThreadSafeList<ICustomItem>();
		
		#region ICustomItemEntity
		public virtual ThreadSafeList<ICustomItem> Items {
			get { return items; }
			set { items = value; }
		}

		public virtual EventType EventType {
			get { return eventType; }
			set { eventType = value; }
		}
		
		private Dictionary<string, object> customParams = new Dictionary<string, object>();

		public virtual Dictionary<string, object> CustomParams {
			get { return customParams; }
			set { customParams = value; }
		}
		#endregion 	
	}
	
}

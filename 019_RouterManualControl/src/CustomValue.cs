/*
 * Base custom item with an id, a user name, a state and a deleted flag. Load reads the flat Id,
 * UserName and Deleted values. Save writes a "Data" child holding only Id and UserName and returns
 * it so subclasses such as LayoutItem can append their own children.
 */
using MatrixTypes;
using Solrovan;
using D3API.Common.ValueContainer;
using Solrovan.Serialization;

namespace RouterManualControl
{
	public class CustomValue : ICustomItem, ICustomItemDeleted, ICustomItemState, IDefaultItemLoadEvent, IDefaultItemSaveEvent2
	{
		protected string id = string.Empty;
		public string Id {
            get { return id; }
			set { id = value; }
		}

		protected string userName = string.Empty;

        public string UserName {
			get { return userName; }
			set { userName = value; }
        }

        protected ItemState state;

        public ItemState State {
			get { return state; }
			set { state = value; }
        }

		protected bool deleted;
		
        public bool Deleted {
            get { return deleted; }
            set { deleted = value; }
        }

        public virtual void Load(IValueContainer container) 
		{
			id = VCLoader.Load(container, "Id", "");
			userName = VCLoader.Load(container, "UserName", "");
			// A missing Deleted value counts as not deleted.
			deleted = VCLoader.Load(container, "Deleted", false);
		}

        public virtual IValueContainer Save(IValueContainer cont) 
		{
			IValueContainer inner = cont.CreateNode("Data", "");

            inner.SetValue("Id", id);
            inner.SetValue("UserName", userName);
            
            return inner;
        }

	}
}

/*
 * Stores a layout as a CustomValue holding a list of groups under the "layout" location. Save puts
 * the full path on the outer node and puts the bare id and all groups inside the "Data" child.
 * Load reads from "Data" when it is present and otherwise treats the node as a flat record.
 */
using System;
using System.Collections.Generic;
using MatrixTypes;
using Solrovan;
using D3API.Common.ValueContainer;
using Solrovan.Serialization;
using D3API.Common.Generic;

namespace RouterManualControl
{
	public class LayoutItem : CustomValue, ILayoutItem
	{

		private List<IGroup> groups = new List<IGroup>();
		
		#region ICommonValueLocationPath Members
        public string LocationId
        { 
        	get 
        	{ 
        		return CustomValueTypeName.Layout; 
        	} 
        }
		
		public string LocationPath
		{
			get
			{
				// For example, id "abc" gives the path "layout\abc".
				return string.Format("{0}\\{1}", CustomValueTypeName.Layout, id);
			}
		}
				
		public List<IGroup> Groups
		{
			get
			{
				return groups;
			}
			set
			{
				groups = value;
			}
		}
		
		#endregion
        
        public override void Load(IValueContainer container)
        {
        	groups.Clear();
        	
        	IValueContainer dataContainer = container.FindNode("Data");
			if (dataContainer == null)
			{
				base.Load(container);
				// For a deleted record the location prefix is removed from Id, e.g. "layout\abc"
				// becomes "abc", the bare form kept inside "Data".
				if (deleted)
				{
					id = id.Replace(string.Format("{0}\\", LocationId), "");
				}
				return;
			}
			
			base.Load(dataContainer);
			foreach(IValueContainer xNode in dataContainer)
			{
				if (xNode.ContainerName == "group")
				{
					IGroup item = new Group();
					item.Load(xNode);
					groups.Add(item);
				}
			}
        }
        
		public override IValueContainer Save(IValueContainer cont)
		{
			cont.SetValue("Id", LocationPath);
			IValueContainer inner = base.Save(cont);
			
			foreach (IGroup item in groups)
			{
				item.Save(inner);
			}
			return inner;
        }
			

		/// <summary>
		/// Copies id, name, state and deep copies of the groups; Deleted is not copied.
		/// </summary>
		public object Clone()
        {
        	ILayoutItem item = new LayoutItem();
        	item.Id = this.Id;
        	item.UserName = this.UserName;
        	item.State = this.State;
        	foreach(IGroup group in groups)
        	{
        		item.Groups.Add((IGroup) group.Clone());
        	}
        	return item;
        }
	}
}

/*
 * Models a group of indicators and buttons, with a settings object for each kind, stored as a
 * "group" node in a value-container tree. Save writes Id and UserName, then one child per
 * indicator and button through their own Save, then "button_settings" and "indicator_settings"
 * nodes. Load reads the same child names in any order and rebuilds the lists. Clone makes a deep
 * copy by cloning every child and both settings objects.
 */
using System.Collections.Generic;
using MatrixTypes;
using Solrovan;
using D3API.Common.ValueContainer;
using Solrovan.Serialization;

namespace RouterManualControl
{
	public class Group : IGroup
	{
		private string id = string.Empty;
		public string Id {
            get { return id; }
			set { id = value; }
		}

		private string userName = string.Empty;

        public string UserName {
			get { return userName; }
			set { userName = value; }
        }
        
		private List<IIndicatorData> indicators = new List<IIndicatorData>();

		public List<IIndicatorData> Indicators {
			get { return indicators; }
			set { indicators = value; }
		}
        
		private List<IButtonData> buttons = new List<IButtonData>();

		public List<IButtonData> Buttons {
			get { return buttons; }
			set { buttons = value; }
		}
        
		private IIndicatorGroupSettings indicatorSettings = new IndicatorGroupSettings();
		public IIndicatorGroupSettings IndicatorSettings
		{
			get { return indicatorSettings; }
			set { indicatorSettings = value; }
		}
        
		private IButtonGroupSettings buttonSettings = new ButtonGroupSettings();
		public IButtonGroupSettings ButtonSettings
		{
			get { return buttonSettings; }
			set { buttonSettings = value; }
		}
        
        /// <summary>
        /// Both lists are cleared first so reloading does not duplicate children, but the settings
        /// objects are not reset: if a settings node is missing, the previous settings stay in
        /// place.
        /// </summary>
        public void Load(IValueContainer cont)
        {
			indicators.Clear();
			buttons.Clear();
			
			id = VCLoader.Load(cont, "Id", "");
			userName = VCLoader.Load(cont, "UserName", "");

			VCSerializer serializer = new VCSerializer();			
			foreach(IValueContainer xNode in cont)
			{
				// Each child is matched by name only, so unknown children are ignored.
				if (xNode.ContainerName == "button")
				{
					IButtonData buttonItem = new ButtonData();
					buttonItem.Load(xNode);
					buttons.Add(buttonItem);
				}
				
				if (xNode.ContainerName == "indicator")
				{
					IIndicatorData indicatorItem = new IndicatorData();
					indicatorItem.Load(xNode);
					indicators.Add(indicatorItem);
				}
				
				if (xNode.ContainerName == "button_settings")
				{
					// The deserialized object replaces the old one rather than updating it, so
					// references handed out earlier keep the old settings.
					buttonSettings = serializer.Deserialize<ButtonGroupSettings>(xNode);
				}
				
				if (xNode.ContainerName == "indicator_settings")
				{
					indicatorSettings = serializer.Deserialize<IndicatorGroupSettings>(xNode);
				}
			}
        }
		
        public IValueContainer Save(IValueContainer cont)
		{
			IValueContainer inner = cont.CreateNode("group", "");
			inner.SetValue("Id", id);
			inner.SetValue("UserName", userName);
			
			// Indicators are written before buttons; Load does not depend on this order.
			foreach (IIndicatorData item in indicators)
			{
				item.Save(inner);
			}
			foreach (IButtonData item in buttons)
			{
				item.Save(inner);
			}
			IValueContainer innerButtonSettings = inner.CreateNode("button_settings", "");
			IValueContainer innerIndSettings = inner.CreateNode("indicator_settings", "");
			VCSerializer serializer = new VCSerializer();
			serializer.Serialize(buttonSettings, innerButtonSettings);
			serializer.Serialize(indicatorSettings, innerIndSettings);
			
			return inner;
        }
		
        public object Clone()
        {
        	IGroup item = new Group();
        	item.Id = this.Id;
        	item.UserName = this.UserName;
        	
        	foreach(IIndicatorData data in indicators)
        	{
        		item.Indicators.Add((IIndicatorData) data.Clone());
        	}
        	
        	foreach(IButtonData data in buttons)
        	{
        		item.Buttons.Add((IButtonData) data.Clone());
        	}
        	
        	// Both settings objects must be non-null, since Clone is called on them without a
        	// check.
        	item.ButtonSettings = (IButtonGroupSettings) buttonSettings.Clone();
        	
        	item.IndicatorSettings = (IIndicatorGroupSettings) indicatorSettings.Clone();
        	
        	return item;
        }
	}
}

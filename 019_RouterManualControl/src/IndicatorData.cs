/*
 * Describes one indicator: its id and name, the meter item that holds its pin and current values,
 * and its display settings. UpdateValues swaps in a new meter item and raises OnUpdateValuesEvent,
 * and SetPfl only forwards a flag to OnUpdatePflEvent. Load, Save and Clone handle the "indicator"
 * node and the copies that Group uses.
 */
using MatrixTypes;
using Solrovan;
using D3API.Common.ValueContainer;
using Solrovan.Serialization;

namespace RouterManualControl
{
	public class IndicatorData : IIndicatorData
	{
		/// <summary>
		/// Creating a MeterItem up front lets Pin, Save and Clone work before anything has been
		/// loaded.
		/// </summary>
		public IndicatorData()
		{
			meterItem = new MeterItem();
		}
		
		private string id = string.Empty;
        public string Id
        {
            get { return id; }
            set { id = value; }
        }
        
		private string userName = string.Empty;
        public string UserName
        {
			get { return userName; }
			set { userName = value; }
        }		
        
        /// <summary>
        /// Reads and writes through meterItem, so it throws if MeterItem has been set to null.
        /// </summary>
        public MatrixPin Pin
        {
			get { return meterItem.Pin; }
			set { meterItem.Pin = value; }
        }
		
		private IMeterItem meterItem;
		public IMeterItem MeterItem
		{
			get { return meterItem; }
			set { meterItem = value; }
		}
		
		private IIndicatorSettings indicatorSettings = new IndicatorSettings();
		public IIndicatorSettings IndicatorSettings
		{
			get { return indicatorSettings; }
			set { indicatorSettings = value; }
		}
		
		public event UpdateResultEvent OnUpdateValuesEvent;
		
        /// <summary>
        /// The given item is stored as is, and handlers receive this indicator, not the item.
        /// </summary>
        public void UpdateValues(IMeterItem item)
        {
			meterItem = item;
			
			if (OnUpdateValuesEvent != null)
			{
				OnUpdateValuesEvent(this);
			}
        }

		public event UpdatePflEvent OnUpdatePflEvent;
        
        public void SetPfl(bool active)
        {
			if (OnUpdatePflEvent != null)
			{
				OnUpdatePflEvent(active);
			}
        }

        public void Load(IValueContainer cont)
        {
			id = VCLoader.Load(cont, "Id", "");
			userName = VCLoader.Load(cont, "UserName", "");
			
			VCSerializer serializer = new VCSerializer();
			
			foreach(IValueContainer xNode in cont)
			{
				// A "pin" child replaces meterItem with a fresh MeterItem whose Id comes from the
				// node; without such a child the current meter item is kept.
				if (xNode.ContainerName == "pin")
				{
					meterItem = new MeterItem();
                    meterItem.Id = VCLoader.Load(xNode, "Id", "");
				}
				
				if (xNode.ContainerName == "indicator_settings")
				{
					indicatorSettings = serializer.Deserialize<IndicatorSettings>( xNode );
				}
			}
        }
		
		public IValueContainer Save(IValueContainer cont)
		{
			IValueContainer inner = cont.CreateNode("indicator", "");
			inner.SetValue("Id", id);
			inner.SetValue("UserName", userName);
			
			if (meterItem != null)
			{
				inner.CreateNode("pin", "").SetValue("Id", meterItem.Pin.Id);
			}
			
			IValueContainer innerSettings = inner.CreateNode("indicator_settings", "");
			
			VCSerializer serializer = new VCSerializer();
			serializer.Serialize(indicatorSettings, innerSettings);
			return inner;
        }
        
        public object Clone()
        {
        	IIndicatorData data = new IndicatorData();
        	data.Id = this.Id;
        	data.UserName = this.UserName;
        	data.MeterItem = (IMeterItem) meterItem.Clone();
        	data.IndicatorSettings = (IIndicatorSettings) indicatorSettings.Clone();
        	return data;
        }
	}
}

/*
 * Holds one button's id, name, optional task action and settings, and moves them to and from a
 * value-container tree. Load reads the fields of a "button" node, then walks its children: an
 * "action" node goes to TaskActionFactory and a "button_settings" node is deserialized. Save
 * writes the same layout, which Group reads back through Load. Clone deep-copies the action and
 * settings, but OnCommutationEvent subscribers are not carried over to the copy.
 */
using System;
using MatrixTypes;
using Solrovan;
using D3API.Common.ValueContainer;
using Solrovan.Serialization;

namespace RouterManualControl
{
	public class ButtonData : IButtonData
	{
		public ButtonData()
		{
		}
		
		private string id = string.Empty;
        public string Id
        {
			[System.Diagnostics.DebuggerStepThrough]
            get { return id; }
            [System.Diagnostics.DebuggerStepThrough]
            set { id = value; }
        }
        
        private string userName = string.Empty;
        public string UserName
        {
			[System.Diagnostics.DebuggerStepThrough]
			get { return userName; }
			[System.Diagnostics.DebuggerStepThrough]
			set { userName = value; }
        }

        private ITaskAction taskAction;
        public ITaskAction Action
        {
			[System.Diagnostics.DebuggerStepThrough]
			get { return taskAction; }
			[System.Diagnostics.DebuggerStepThrough]
			set { taskAction = value; }
        }

        /// <summary>
        /// Starts with default settings so Save and Clone work even when no "button_settings" node
        /// was ever loaded.
        /// </summary>
        private IButtonSettings buttonSettings = new ButtonSettings();
        public IButtonSettings ButtonSettings
        {
			[System.Diagnostics.DebuggerStepThrough]
        	get { return buttonSettings; }
        	[System.Diagnostics.DebuggerStepThrough]
        	set { buttonSettings = value; }
        }

        /// <summary>
        /// Expects the "button" node itself; missing Id or UserName values fall back to empty
        /// strings.
        /// </summary>
        public void Load(IValueContainer cont)
        {
			id = VCLoader.Load(cont, "Id", "");
			userName = VCLoader.Load(cont, "UserName", "");
			
			VCSerializer serializer = new VCSerializer();
			foreach(IValueContainer xNode in cont)
			{
				if (xNode.ContainerName == "action")
				{
					// When several "action" children exist, the last one read wins; a null from
					// the factory clears any earlier action and skips its Load.
					taskAction = TaskActionFactory.CreateAction(xNode);
					if (taskAction == null)
					{
						continue;
					}
					
					taskAction.Load(xNode);
				}
				
				if (xNode.ContainerName == "button_settings")
				{
					buttonSettings = serializer.Deserialize<ButtonSettings>(xNode);
				}
			}
        }
		
		public IValueContainer Save(IValueContainer cont)
		{
			IValueContainer inner = cont.CreateNode("button", "");
			inner.SetValue("Id", id);
			inner.SetValue("UserName", userName);
			
			// A button without an action writes no action data, so a later Load leaves Action
			// null.
			if (Action != null)
			{
				Action.Save(inner);
			}
			
			IValueContainer innerButtonSettings = inner.CreateNode("button_settings", "");
			VCSerializer serializer = new VCSerializer();
			serializer.Serialize(buttonSettings, innerButtonSettings);
			return inner;
        }
		
        public event CommutationEvent OnCommutationEvent;
        
        public void SendCommutationEvent(bool stateEquals)
        {
			if (OnCommutationEvent != null)
			{
				OnCommutationEvent(this, stateEquals);
			}
        }
        
		public object Clone()
        {
        	IButtonData data = new ButtonData();
        	data.Id = this.Id;
        	data.UserName = this.UserName;
        	if (taskAction != null)
        	{
        		data.Action = (ITaskAction) taskAction.Clone();
        	}
        	
        	// buttonSettings must not be null here, since its Clone is called without a check.
        	data.ButtonSettings = (IButtonSettings) buttonSettings.Clone();
        	
        	return data;
        }
	}
}

/*
 * A test panel that drives a value-server plugin through the event system. SetSite stores the site
 * and opens an event connection, ConfigFinished subscribes it to SET_VALUE traffic, and Shutdown
 * closes the connection. The button handlers and OnEvent all use that connection and the site's
 * UniqueId, so they only work between SetSite and Shutdown. Each button fires a SET_VALUE event
 * carrying a small node tree addressed to "ValueServer", then fires a follow-up request, GET_INFO
 * or GET_VALUE, whose answer is sent back to this panel's UniqueId.
 */
namespace Solrovan.Plugins
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Data;
    using System.Windows.Forms;

    using NetHelpers.Localized;

    using Solrovan.Helpers;
    using Solrovan.Sys;
    using Solrovan;
    using Solrovan.Events;
    using Solrovan.Db;
    using Solrovan.Plugins.Properties;
    using Solrovan.Unisex;

    using D3API.Common.Properties;


    [Browsable(false)]
    [DependsFrom(typeof(ExternalPlugin))]
    public partial class ValueClientTest : UserControl, IBasePlugin, IWindowPlugin, IConfigMember, IConfigPart, IEventEndPoint
    {
        #region public

        public ValueClientTest()
        {
            InitializeComponent();
        }
        #endregion
        #region protected

        /// <summary>
        /// Set by SetSite and cleared by Shutdown; its UniqueId serves as both the endpoint name
        /// and the Sender of every event this panel fires.
        /// </summary>
        private IPluginSite PluginSite;

        private IEventServerConnection EventSubscription;

        const String log_sub_id = "ValueClientTest";


        #endregion
        #region code
        public void SetSite(IPluginSite site)
        {
            PluginSite = site;
            EventSubscription = EventManager.Connect(this, "PluginThread");
        }

        public void Shutdown()
        {
            // Relies on SetSite having run first, since the connection is only created there.
            EventSubscription.Disconnect();
            EventSubscription = null;
            PluginSite = null;
        }

        public void ConfigFinished()
        {
            EventSubscription.Subscribe("SET_VALUE", "ValueServer");
        }

        public bool ProcessConfig(string[] strings)
        {
            try
            {
            	return true;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Reads through PluginSite, so it can only be queried after SetSite.
        /// </summary>
        public string EventEndPointName { get { return PluginSite.UniqueId; } }


        public bool OnAcceptEvent(IEvent evt)
        {
            return true;
        }

        public IEvent OnEvent(IEvent incoming)
        {
            // StartsWith also matches types such as "SET_VALUE:PLAYER1"; only a type with exactly
            // one colon, which splits into two parts, gets past the check below.
            if (incoming.Type.StartsWith("SET_VALUE"))
            {
            	string[] aparts = incoming.Type.Split(':');
            	if (aparts.Length != 2)
            		return null;
            	// The value read here is discarded, and null is returned on every path, so no
            	// reply event is produced.
            	incoming.GetValue("TEST");

            	
                return null;
            }
            return null;
        }

        #region Windows.Forms

        public bool CanDestroyWindow()
        {
            return true;
        }

        public bool CreateChildWnd(object parent_window)
        {
            try
            {
                // The handle is created before reparenting so that WindowRelator has a window to
                // attach; any failure is reported as false rather than thrown.
                this.CreateControl();
                WindowRelator.SetParent(this, parent_window);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public void DestroyWindow()
        {
            Dispose();
        }

        public void SetWindowPosSize(int x, int y, int cx, int cy)
        {
            Location = new Point(x, y);
            Size = new Size(cx, cy);
            // Passing true also repaints the two child buttons after the move or resize.
            Invalidate(true);
        }

 
        #endregion
        #endregion

        void btnGetInfo_Click(object sender, EventArgs e)
        {
        	// Builds a tree where NODE1 holds NODE11, NODE12 and NODE21, and NODE2 sits empty
        	// beside NODE1; TEST values go on NODE1, NODE12 and NODE21.
        	IEvent iEvent = EventManager.CreateDigiEvent();
        	iEvent.Type = "SET_VALUE:172.22.0.2";
        	iEvent.Receiver = "ValueServer";
        	iEvent.Sender = PluginSite.UniqueId;
        	IValueContainer record = iEvent.CreateNode("NODE1");
        	record.CreateNode("NODE11");
        	IValueContainer node12 = record.CreateNode("NODE12");
        	iEvent.CreateNode("NODE2");
        	IValueContainer node21 = record.CreateNode("NODE21");
        	
        	
           	record.SetValue("TEST","HELLO_1!");
        	node12.SetValue("TEST","HELLO_12!");
        	node21.SetValue("TEST","HELLO_21!");

           	// The value server stores this whole event under the text after the colon; the
           	// GET_INFO that follows asks about stored entries whose tree has a node matching
           	// Condition.
           	EventManager.FireEvent(iEvent);
        	
        	
        	IEvent infoEvt = EventManager.CreateDigiEvent();
        	infoEvt.Type = "GET_INFO";
        	infoEvt.Receiver = "ValueServer";
        	// The server passes Condition to FindNode on each stored event, and an entry without a
        	// match is left out of its SET_INFO reply.
        	infoEvt.SetValue("Condition","NODE1\\TTNODE12");
        	infoEvt.Sender = PluginSite.UniqueId;        	
        	EventManager.FireEvent(infoEvt);
        }

        void btnGetValue_Click(object sender, EventArgs e)
        {

        	IEvent iEvent = EventManager.CreateDigiEvent();
        	iEvent.Type = "SET_VALUE:172.22.0.2";
        	iEvent.Receiver = "ValueServer";
        	iEvent.Sender = PluginSite.UniqueId;
        	IValueContainer record = iEvent.CreateNode("NODE1");
        	record.CreateNode("NODE11");
        	IValueContainer node12 = record.CreateNode("NODE12");
        	iEvent.CreateNode("NODE2");
        	IValueContainer node21 = record.CreateNode("NODE21");
        	
        	
           	record.SetValue("TEST","HELLO_1!");
        	node12.SetValue("TEST","HELLO_12!");
        	node21.SetValue("TEST","HELLO_21!");

           	EventManager.FireEvent(iEvent);
        	
           	// The server answers GET_VALUE:PLAYER1 with an event typed SET_VALUE:PLAYER1 sent to
           	// this sender; when nothing is stored under PLAYER1 that event is empty.
           	EventSubscription.Subscribe("SET_VALUE:PLAYER1","ValueServer");
           	
        	IEvent evt = EventManager.CreateDigiEvent();
            evt.Type = "GET_VALUE:PLAYER1";
            evt.Receiver = "ValueServer";
            evt.Sender = PluginSite.UniqueId;
         	EventManager.FireEvent(evt);
        	
        }
    }
}

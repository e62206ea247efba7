/*
 * Keeps the latest SET_VALUE event for each value id and answers requests for them over the event
 * system. OnEvent dispatches on the type prefix: SET_VALUE stores or replaces an entry, GET_VALUE
 * replies with the stored event or an empty one, SET_VALUE_OPTIONS switches storing on or off per
 * id, and GET_INFO hands a snapshot to SendInfo, which builds a SET_INFO summary on a separate
 * thread. The value map and the list of ids not to store share one lock, taken on the map itself.
 * SetSite must run before events are handled, since replies use the site's UniqueId as sender.
 */
namespace Solrovan.Plugins
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Threading;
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


    [LocalizedDescription("txt_Value_server_descr", typeof(Solrovan.Plugins.Properties.Resource))]
    [LocalizedDisplayName("txt_Value_server", typeof(Solrovan.Plugins.Properties.Resource))]
    [LocalizedCategory("txt_Category_Value_Server", typeof(D3API.Common.Properties.Resources))]
    [LocalizedHelpURI("url_ValueServerHelp", typeof(Solrovan.Plugins.Properties.Resource))]

   public class ValueServer :  IBasePlugin, IConfigMember, IConfigPart, IEventEndPoint
    {

        const String log_sub_id = "ValueServer";
  
        public ValueServer()
        {

        }

        /// <summary>
        /// Ids whose events are not kept; GET_VALUE answers these with an empty event and SET_VALUE
        /// skips them.
        /// </summary>
        volatile List<String> NotStoreValues = new List<String>();
        
        /// <summary>
        /// Maps a value id, the text after the colon in a SET_VALUE type, to the last such event
        /// received; this object also serves as the lock for NotStoreValues.
        /// </summary>
        volatile Dictionary<String,IValueContainer> ValuesData = new Dictionary<String,IValueContainer>();
        
        private AutoResetEvent lockEvent = new AutoResetEvent(true);
        
        /// <summary>
        /// Set only by the "log" config command; while false, failed sends and malformed types go
        /// unlogged.
        /// </summary>
        private Boolean logWrite = false;

      
      

        #region protected

        private IPluginSite PluginSite;
       

        private IEventServerConnection EventSubscription;


        #endregion
 
       public void SetSite(IPluginSite site)
        {
            PluginSite = site;
            EventSubscription = EventManager.Connect(this, "PluginThread");
        }

        public void Shutdown()
        {
          
            EventSubscription.Disconnect();
            EventSubscription = null;
            PluginSite = null;
        }

        public void ConfigFinished()
        {
            
        }

        public bool ProcessConfig(string[] strings)
        {
            try
            {
                Boolean result = false;
                // Commands match case-insensitively. Example: {"log","true"} sets logWrite and
                // returns true; {"log","maybe"} fails to parse, so logging stays off and false is
                // returned; any other command returns false, and an empty array throws inside the
                // try and also yields false.
                String command = strings[0].ToLower();

                if (command == "log")
                {
                    if (strings.Length != 2)
                        return false;

                    result = Boolean.TryParse(strings[1], out logWrite);

                    if (!result)
                       logWrite = false;
                }
                	

            	return result;
            }
            catch
            {
                return false;
            }
        }

     
    
        public string EventEndPointName { get { return PluginSite.UniqueId; } }


        public bool OnAcceptEvent(IEvent evt)
        {
            return true;
        }

		public IEvent OnEvent(IEvent incoming)
		{

            // GET_INFO does not return here; it falls through the later prefix checks, none of
            // which match it, to the final return null.
            if (incoming.Type.StartsWith("GET_INFO"))
            {
                Dictionary<String,IValueContainer> copyValuesData = null;

                lock (ValuesData)
                {
                    // The copy is taken under the lock so SendInfo can iterate it on another
                    // thread while SET_VALUE keeps changing the live map.
                    copyValuesData = new Dictionary<String,IValueContainer>(ValuesData);
                }

                SendInfo(incoming.Sender,(String)incoming.GetValue("Condition"),copyValuesData);

            }


			if (incoming.Type.StartsWith("GET_VALUE"))
			{
				
				// For "GET_VALUE:PLAYER1" this gives two parts and the id "PLAYER1"; a type with
				// no colon or more than one is rejected.
				String[] aparts = incoming.Type.Split(':');
				
				if (aparts.Length != 2)
                {
                    if (logWrite)
                    {
                        DebugLog.DoDbgLog(DbLog.MAIN, log_sub_id,
                                   "The event GET_VALUE with incorrect Type value: " + incoming.Type,
                                   EVT_LOG_TYPE.ERR);
                    }

                    return null;
                }
					
            					
				String valueId = aparts[1].Trim();

	
				lock (ValuesData)
				{
					
                    IEvent evt = null;

					// An id marked not-to-store or never set gets a fresh, empty event typed
					// "SET_VALUE:" plus the id, so the requester gets a reply of the same type
					// either way.
					if (NotStoreValues.Contains(valueId) ||
						!ValuesData.ContainsKey(valueId))
					{
                        evt = EventManager.CreateDigiEvent();
                        evt.Type = "SET_VALUE:" + valueId;
					}
					else
					{
						// The stored event itself is reused as the reply; its Receiver and Sender
						// are overwritten below and it stays stored with those values.
						evt = (IEvent)ValuesData[valueId];	
					}

                    evt.Receiver = incoming.Sender;
                    evt.Sender = EventEndPointName;

                    if (!EventManager.FireEvent(evt) && logWrite)
                    {
                        DebugLog.DoDbgLog(DbLog.MAIN, log_sub_id,
                                   "Event type SET_VALUE not sended to " + incoming.Sender + ". Value ID is " + valueId,
                                   EVT_LOG_TYPE.ERR);
                    }  
					
				}
				
				return null;
				
			}
            // This check has to come before the SET_VALUE one, because "SET_VALUE_OPTIONS" also
            // starts with "SET_VALUE" and would otherwise be stored as a value or rejected as
            // malformed.
            if (incoming.Type.StartsWith("SET_VALUE_OPTIONS"))
            {
                String valueId = (String)incoming.GetValue("ValueId");
                Object storeValue = incoming.GetValue("StoreValue");
                // A missing StoreValue counts as 1. Example: StoreValue 0 adds the id to
                // NotStoreValues once and drops its stored event; null or 1 removes it from the
                // list, so later SET_VALUE events are kept again.
                Boolean needStore = storeValue == null || Convert.ToInt32(storeValue) == 1;

                lock (ValuesData)
                {
                    if (needStore)
                    {
                        NotStoreValues.Remove(valueId);
                    }
                    else
                    {
                        if (!NotStoreValues.Contains(valueId))
                            NotStoreValues.Add(valueId);
                        ValuesData.Remove(valueId);                                               
                    }                   
                }
                return null;
            }

			if (incoming.Type.StartsWith("SET_VALUE"))
			{
				
				String[] aparts = incoming.Type.Split(':');
				
				
				if (aparts.Length != 2)
                {
                    if (logWrite)
                    {
                        DebugLog.DoDbgLog(DbLog.MAIN, log_sub_id,
                                   "The event GET_VALUE with incorrect Type value: " + incoming.Type,
                                   EVT_LOG_TYPE.ERR);
                    }

                    return null;
                }
					
				
				// "SET_VALUE:PLAYER1" gives the id "PLAYER1"; the part after the colon is used as
				// the key exactly as received.
				String valueId = aparts[1];
				
				if (!NotStoreValues.Contains(valueId))
				{
					lock (ValuesData)
					{
						if (!ValuesData.ContainsKey(aparts[1]))
						{

							// The whole incoming event is stored, so a later GET_VALUE sends back
							// its full node tree; a newer event for the same id replaces it.
							ValuesData.Add(valueId,incoming);
						}
						else
						{
							ValuesData[valueId] = incoming;
						}

					}
				}
				
			}

			return null;
		}


        /// <param name="receiver">Id получателя</param>
        /// <param name="condition">условие фильтра IValueContainer</param>
        private void SendInfo(string receiver, string condition,Dictionary<String,IValueContainer> copyValuesData)
        {
            // With nothing stored no SET_INFO is sent at all; otherwise one is sent even if every
            // entry is filtered out.
            if (copyValuesData == null ||  copyValuesData.Count == 0)
                return;

            System.Threading.Thread thr = new Thread(delegate()
               {

                   IEvent evt = EventManager.CreateDigiEvent();
                   evt.Type = "SET_INFO";
                   evt.Receiver = receiver;
                   evt.Sender = EventEndPointName;
    
                   


                   foreach (String key in copyValuesData.Keys)
                   {
                       IValueContainer container = copyValuesData[key];

                       if (container == null)
                           continue;

                       try
                       {
                           bool store;
                           // The flag is read from the live collections, not the snapshot, so an
                           // id switched off after the snapshot was taken is reported with
                           // StoreValue 0.
                           lock (ValuesData)
                           {
                               store = NotStoreValues.Contains(key) || !ValuesData.ContainsKey(key);
                           }

                           // With an empty condition every non-null entry is listed; otherwise an
                           // entry is listed only if it is still stored and FindNode finds the
                           // condition in its tree.
                           if (!String.IsNullOrEmpty(condition))
                           {
                               if (store || container.FindNode(condition) == null)
                               {
                                   container = null;
                               }
                           }

                           if (container == null)
                               continue;

                           // One VALUE node per listed id, named by the id, carrying ValueId and
                           // StoreValue 1 for stored ids or 0 otherwise; under a condition only
                           // stored ids survive, so 0 appears only without one.
                           IValueContainer data_node = evt.CreateNode("VALUE", key);

                           data_node.SetValue("ValueId", key);
                           
                           data_node.SetValue("StoreValue", store ? 0 : 1);
                           
                       }
                       catch
                       {
                       }
                   }

                   if (!EventManager.FireEvent(evt) && logWrite)
                   {
                       DebugLog.DoDbgLog(DbLog.MAIN, log_sub_id, "Event type SET_INFO not sended to " + receiver + ".",
                                    EVT_LOG_TYPE.ERR);
                   }



               });

            // The event is built and fired on the new thread, so OnEvent returns before the
            // SET_INFO reply goes out.
            thr.Start();
        }



    }


}

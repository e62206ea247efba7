/*
 * A demo plugin that drives a display panel with generated events. SetSite subscribes to
 * HOST_CONNECTED, and OnEvent passes that event to OnOtherHostConnected. When the connected host's
 * name equals Dst, it starts a thread that sends a FLASH_METHOD call every 100 ms to redraw a
 * bouncing level indicator. Every 30 passes, the thread also sends a FLASH_PROPERTY event that
 * switches the content and background of two text fields between two settings. Shutdown sets Stop,
 * which ends the loop, and waits up to 3 seconds for the thread.
 */
using System;
using System.Linq;
using System.Threading;

using Solrovan;
using Solrovan.Plugins;
using Solrovan.Events;
using Solrovan.Sys;

namespace Infopanel
{
	public class Demo : IBasePlugin ,IEventEndPoint, IConfigMember, IConfigPart
	{
		/// <summary>
		/// Assigned in SetSite and cleared in Shutdown; EventEndPointName and the send thread both
		/// read UniqueId from it.
		/// </summary>
		private IPluginSite PluginSite;
		//-------------------------------------------------------------------
		private string Dst = "PanelDemo" ;//на какую панель посылать события		
		/// <summary>
		/// Set each time a matching host connects; Shutdown joins the thread held here.
		/// </summary>
		private Thread SendLoop ;//поток отсылки событий
		//-------------------------------------------------------------------
		private IEventServerConnection EventSubscription ;
		//-------------------------------------------------------------------
		#region IBasePlugin Members
		//-------------------------------------------------------------------
		public void SetSite(IPluginSite site)
		{
			// Must happen before any event arrives, because EventEndPointName reads the site's
			// UniqueId.
			PluginSite = site;
			DebugLog.DoDbgLog("MAIN","Plugins",PluginSite.UniqueId,EVT_LOG_TYPE.Warning);
			//-------------------------------------------------------------------
			//подписка на события
			EventSubscription = EventManager.Connect(this,"test_thread");
			//-------------------------------------------------------------------
			EventSubscription.Subscribe("HOST_CONNECTED");
			//-------------------------------------------------------------------
			//не логгировать обновление раскладок и текстов
			EventManager.DisableLog("FLASH_METHOD");
			// The send loop fires a FLASH_METHOD about ten times a second, so logging these types
			// would flood the log.
			EventManager.DisableLog("FLASH_PROPERTY");
		}
		//-------------------------------------------------------------------
		public bool ProcessConfig(string[] strings)
		{
			// Every configuration line is accepted, and nothing is read from it.
			return true;
		}
		//-------------------------------------------------------------------
		public void ConfigFinished()
		{
			
		}
		//-------------------------------------------------------------------
		//-------------------------------------------------------------------
		//----Утилитки для формирования событий
		//-------------------------------------------------------------------
		private void SetFlashProp(IEvent evt,string id,string prop,string val)
		{
			// Produces one node named after the element, holding the property as a value. For
			// example, Text1 with htmlText set to the given text.
			evt.CreateNode(id,"").SetValue(prop,val);
		}
		//-------------------------------------------------------------------
		private void CallFlashFunc(IEvent evt,string id,string func,object[] args)
		{
			IValueContainer cont = evt.CreateNode(id,"") ;
			// Calls are nested as an element node, then a function node, with arguments stored as
			// a0, a1 and so on in order.
			cont = cont.CreateNode(func,"") ;
			// InvariantCulture keeps numbers in a fixed form, so -39.5 is sent as "-39.5" on any
			// machine locale.
			if (args != null) for (int i = 0; i < args.Length; i++) 
				//значения до сериализации должны быть преобразованы в строки, инче как сохранить типы?
				//выдать все как строки нам не подходит так как надо отделять строку от числа: 
				//DrawIndicator нужны числовые значения уровней а PlaceOnLayer - строки пути
				cont.SetValue( "a" + i, Convert.ToString(args[i], System.Globalization.CultureInfo.InvariantCulture) ) ;
		}
		//-------------------------------------------------------------------
		//-------------------------------------------------------------------
		public bool OnAcceptEvent(IEvent evt) {
			// Every event is accepted; OnEvent then acts only on HOST_CONNECTED.
			return true ;
		}
		//-------------------------------------------------------------------
		public string EventEndPointName	{ get { return PluginSite.UniqueId ; } }
		//-------------------------------------------------------------------
		public IEvent OnEvent(IEvent evt)
		{
			//-------------------------------------------------------------------
			switch (evt.Type) {
				//-------------------------------------------------------------------
				//сюда придет это событие когда загрузятся оба Host-а панели
				case "HOST_CONNECTED":
					// All other event types fall through unhandled.
					OnOtherHostConnected(evt);
					break;
				//-------------------------------------------------------------------
			}
			// Returning null sends no reply event.
			return null ;
		}
		//-------------------------------------------------------------------
		private void OtherThread()
		{
			//-------------------------------------------------------------------
			double level = -40 ;
			// The level starts at -40 and moves by 0.5 each pass. It reaches 0 after 80 passes,
			// where the step flips, then falls to -60 over 120 passes and flips again.
			double level_incr = 0.5d ;
			//-------------------------------------------------------------------
			int count = -1 ;
			//-------------------------------------------------------------------
			int j = 0 ;
			//-------------------------------------------------------------------
			while (!Stop) {
				//-------------------------------------------------------------------
				//отсылаем данные на индикатор
				IEvent evt = EventManager.CreateDigiEvent();
				// The receiver is built from Dst, which is the same name that must match HOST_NAME
				// for the loop to start.
				evt.Receiver = "/"+Dst+".Main";
				evt.Sender = PluginSite.UniqueId;
				// DrawIndicator gets four numbers: level, -60 minus level, and each of those plus
				// 6. At level -40 that is -40, -20, -34 and -14.
				evt.Type = "FLASH_METHOD" ;
				//-------------------------------------------------------------------
				level += level_incr ;
				//-------------------------------------------------------------------
				if (level >= 0 || level <= -60)
					level_incr = -level_incr ;
				//-------------------------------------------------------------------
				CallFlashFunc(evt, "s03", "DrawIndicator", 
						new object[] {level,-60.0-level,(level+6),-60.0-level+6} );
				//-------------------------------------------------------------------
				EventManager.FireEvent( evt ) ;
				//-------------------------------------------------------------------
				Thread.Sleep(100) ;
				//-------------------------------------------------------------------
				int mod = 30 ;
				//-------------------------------------------------------------------
				if( ((++count)%mod) == 0 ) {
					// count starts at -1, so the first pass gives 0 and sends the first property
					// batch at once, with j equal to 1. After that a batch goes out every 30
					// passes, with j alternating.
					j = j==0 ? 1 : 0 ;
					//-------------------------------------------------------------------
					evt = EventManager.CreateDigiEvent();
					evt.Receiver = "/"+Dst+".Main";
					evt.Sender = PluginSite.UniqueId;
					// A separate event, because properties are sent as FLASH_PROPERTY while the
					// indicator uses FLASH_METHOD.
					evt.Type = "FLASH_PROPERTY" ;
					//-------------------------------------------------------------------
					SetFlashProp(evt, "Text1", "htmlText", 
						              j==0 ? "просто текст" : @"<p align='left'>Выравнен <b>влево</b></p><p align='right'>Выравнен <b>вправо</b></p><p align='center'>По <b>центру</b></p>" );
					//-------------------------------------------------------------------
					SetFlashProp(evt, "Text2", "htmlText", 
						              j==0 ? "просто текст" : @"<p align='left'>Выравнен <b>влево</b></p><p align='right'>Выравнен <b>вправо</b></p><p align='center'>По <b>центру</b></p>" );
					//-------------------------------------------------------------------
					//-------------------------------------------------------------------
					SetFlashProp(evt, "Text1", "opaqueBackground", 
						              j==0 ? "null" : "0x7F0000" );
					//-------------------------------------------------------------------
					SetFlashProp(evt, "Text2", "opaqueBackground", 
						              j==0 ? "0x00007f" : "0x007F00" );
					//-------------------------------------------------------------------
					//отсылка события
					EventManager.FireEvent( evt ) ;
				}
				//-------------------------------------------------------------------
			}
		}
		//-------------------------------------------------------------------
		//-------------------------------------------------------------------
		#region IDisposable Members
		//-------------------------------------------------------------------
		bool Stop = false ;
		//-------------------------------------------------------------------
		public void Shutdown() 
		{
			//-------------------------------------------------------------------
			//остановка потока слежения
			//-------------------------------------------------------------------
			Stop = true ;
			//-------------------------------------------------------------------
			if (SendLoop != null) SendLoop.Join( 3000 ) ;
			//-------------------------------------------------------------------
			//-------------------------------------------------------------------
			DebugLog.DoDbgLog("MAIN","Plugins","Shutdown:"+PluginSite.UniqueId,EVT_LOG_TYPE.Warning);
			//-------------------------------------------------------------------
			PluginSite = null;
			//-------------------------------------------------------------------
		}
		//-------------------------------------------------------------------
		private void OnOtherHostConnected(IEvent evt)
		{
			//-------------------------------------------------------------------
			//имя хоста
			string host_name = Convert.ToString( evt.GetValue("HOST_NAME") ?? "" ) ;
			//-------------------------------------------------------------------
			DebugLog.DoDbgLog("MAIN","Plugins","Connected:"+host_name,EVT_LOG_TYPE.Warning);
			//-------------------------------------------------------------------
			if (Dst == host_name) {
				//-------------------------------------------------------------------
				SendLoop = new Thread( OtherThread ) ;
				//-------------------------------------------------------------------
				SendLoop.Start() ;
			}
			//-------------------------------------------------------------------
		}
		//-------------------------------------------------------------------
		#endregion
		#endregion
	}
}

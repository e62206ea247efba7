/*
 * Plugin wrapper that takes the device address and the camera control module address from
 * configuration, then runs a BMDriverManager on its own MTA thread until shutdown. ProcessConfig
 * must receive every setting before ConfigFinished starts the thread, because the thread copies
 * them into the manager. Shutdown signals the thread through a flag and waits for it to end.
 */
using System;
using System.ComponentModel;
using System.Threading;
using Solrovan.Events;
using Solrovan.ManCamSystem.Objects;
using Solrovan.Plugins;
using Solrovan.Sys;
using Newtonsoft.Json;
using NetHelpers;

namespace Solrovan.ManCamSystem.Driver
{

	[Browsable(false)]
	public class BMDriverPlugin : IBasePlugin, IConfigMember, IConfigPart
	{
		private IPluginSite PluginSite;
		private Thread DriverThread;
		private Boolean StopThread;
		private String DeviceIpAddress;
		private EvtAddress CameraControlModuleAddr;
		
		public BMDriverPlugin()
		{}
		
		public void SetSite(IPluginSite environment)
		{
			this.PluginSite = environment;
			this.StopThread = false;
		}

		public void Shutdown()
		{
			// The worker checks this flag after each 2000 ms sleep, so the 4000 ms join normally
			// covers one sleep plus Deactivate. After the timeout the thread reference is dropped
			// anyway.
			this.StopThread = true;
			
			if (this.DriverThread !=null) this.DriverThread.Join(4000);
			
			this.DriverThread = null;
			this.PluginSite = null;
		}
		
		/// <summary>
		/// Each call carries one key/value pair. Keys are compared case-insensitively, unknown keys
		/// are ignored and the result is always true. strings[1] must exist for a known key.
		/// </summary>
		public bool ProcessConfig(string[] strings)
		{
			switch (strings[0].ToLower())
			{
				case "ip":
					DeviceIpAddress = strings[1];
					break;
				case "cameracontrolmoduleaddr":
					CameraControlModuleAddr = new EvtAddress(strings[1]);
					break;
			}
			return true;
		}

		public void ConfigFinished()
		{
			this.DriverThread = new Thread(DriverThreadMain);
			this.DriverThread.Name = "DriverThreadMain";
			this.DriverThread.SetApartmentState(ApartmentState.MTA);
			this.DriverThread.Start();
		}
		
		[MTAThread]
		void DriverThreadMain()
		{
			try
			{
				BMDriverManager driver = new BMDriverManager();
				driver.Address = this.DeviceIpAddress;
				driver.CameraControlModuleAddr = CameraControlModuleAddr;
				driver.Activate();
							
				// This thread only keeps the manager active and waits for the stop flag, so a stop
				// request is noticed within about 2 s.
				while (!StopThread)
				{
					Thread.Sleep(2000);
				}
							
				driver.Deactivate();
			}
			catch ( Exception ex )
			{
				// Any exception, including one from Activate, ends the thread after it is logged
				// as a fatal error.
				DebugLog.DoDbgLog("BlackMagicATEM Driver", "Start driver error", 
				                  string.Format("Error: {0}", ex.Message), EVT_LOG_TYPE.fatal_error);
			}
		}
	}
}

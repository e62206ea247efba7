/*
 * A plugin user control for exercising media devices: the user picks a command and a device from
 * two dropdowns, presses GO, and results are appended to a read-only log box. TestPlayer and
 * TestRecorder each look up one device by Id in the manager's device list, attach themselves as
 * its sample processor, and move samples between the device and a file. A non-null device field is
 * what marks each of them as playing or recording. TestDmSampleProcessor counts delivered samples
 * and signals an event, so TestAllMediaDevices can check that each device produces data within a
 * second.
 */
using System;
using System.Windows.Forms;
using System.Linq;

using Solrovan;
using Solrovan.Unisex;
using Solrovan.Plugins;

using Solrovan.SolrovanMedia;

namespace SolrovanApiTest
{
	public partial class TestWnd : UserControl, IWindowPlugin, IBasePlugin, IConfigMember, IConfigPart
	{
		IPluginSite PluginSite = null;

		TestPlayer FilePlayer = new TestPlayer();

		TestRecorder FileRecorder = new TestRecorder();

		public TestWnd()
		{
			InitializeComponent();
		}

		#region IBasePlugin


		public void SetSite(IPluginSite site)
		{
			PluginSite = site;
		}

		/// <summary>
		/// Both Stop calls detach the helper from its device and release the device and file; each
		/// returns at once if it was never started.
		/// </summary>
		public void Shutdown()
		{
			FilePlayer.Stop();

			FileRecorder.Stop();

			PluginSite = null;
		}
		#endregion


		#region IWindowPlugin

		public bool CreateChildWnd(object parent_window)
		{
			try
			{
				this.CreateControl();
				// An exception from creating the handle or reparenting is reported to the host as
				// false instead of being thrown.
				WindowRelator.SetParent(this, parent_window);
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}

		// The window size allocated for this plugin.
		public void SetWindowPosSize(int x, int y, int cx, int cy)
		{
			this.Location = new System.Drawing.Point(x, y);
			this.Size = new System.Drawing.Size(cx, cy);
		}

		public bool CanDestroyWindow()
		{
			return true;
		}

		public void DestroyWindow()
		{
			Dispose();
		}

		public void ConfigFinished()
		{
		}
		#endregion


		#region IConfigPart

		public bool ProcessConfig(string[] strings)
		{
			// A line needs at least two entries; the first is compared in lower case, so
			// {"TEST_CMD","1"} returns true and {"test_cmd"} returns false.
			if (strings.Length < 2) return false;
			string cmd = strings[0].ToLower();

			if (cmd == "test_cmd") return true;

			return false;
		}
		#endregion


		private void button2_Click(object sender, EventArgs e)
		{
			this.textBox1.Text = "";
		}

		private void Log(string str)
		{
			// Each entry is prefixed with CRLF, so after Clear the log starts with a blank line.
			this.textBox1.Text += "\r\n" + str;
		}

		/// <summary>
		/// For every listed device this creates it, attaches a fresh counting processor, starts it,
		/// waits for data, then stops and deletes it. A failed start or a zero count adds one
		/// error. A failed creation returns at once, without the summary line.
		/// </summary>
		private void TestAllMediaDevices()
		{
			int errors = 0;

			Log("TestMediaDevices Start");

			IDmManager man = SolrovanEnvironment.DmManagerImpl;
			if (man == null)
			{
				Log("man==null");
				return; // Sorry, dude. We can't test anything.
			}

			var devices = man.GetMediaDevicesInfo();
			int devices_count = devices.Count();
			Log("GetMediaDevicesInfo count=" + devices_count.ToString());
			foreach (var info in devices)
			{
				Log("CreateMediaDevice Id=" + info.Id.ToString() + " IsRecorder=" + info.IsRecorder.ToString());
				IDmDevice mediadevice = man.CreateMediaDevice(info);
				if (mediadevice == null)
				{
					Log("CreateMediaDevice failed.");
					return;
				}

				TestDmSampleProcessor processor = new TestDmSampleProcessor();
				mediadevice.AddProcessor(processor);

				if (!mediadevice.Start())
				{
					Log("Start Playback FAILED");
					errors++;
				}

				// Returns after the first sample or after 1000 ms; the return value is ignored and
				// Count alone decides the result.
				processor.AutoEvent.WaitOne(1000);

				if (processor.Count != 0)
				{
					Log("Data stream OK");
				}
				else
				{
					Log("Data stream FAILED");
					errors++;
				}

				mediadevice.Stop();

				man.DeleteMediaDevice(mediadevice);
			}

			if (errors != 0)
			{
				Log("TestMediaDevices FAILED. Errors=" + errors.ToString());
				return;
			}

			Log("TestMediaDevices OK");
		}

		private void InitDevList()
		{
			Log("InitDevList Start");
			this.ComboDevices.Items.Clear();
			this.ComboDevices.Select();

			IDmManager man = SolrovanEnvironment.DmManagerImpl;
			if (man == null)
			{
				Log("man==null");
				return; // Sorry, dude. We can't test anything.
			}

			var devices = man.GetMediaDevicesInfo();
			foreach (var info in devices)
			{
				// The prefix lets btn_go_Click strip the entry back to the device Id; a playback
				// device "Spk" appears as "PLAY:Spk".
				this.ComboDevices.Items.Add((info.IsRecorder ? "REC:" : "PLAY:") + info.Id);
			}
			Log("InitDevList OK");
		}

		private void btn_go_Click(object sender, EventArgs e)
		{
			// The text must match one of the strings added in TestWnd_Load exactly; any other text
			// does nothing.
			string cmd = this.ComboCommand.Text;
			switch (cmd)
			{
				case "InitDevList":
					InitDevList();
					break;

				case "TestAllMediaDevices":
					TestAllMediaDevices();
					break;

				case "FilePlayer.Start()":
					if (!FilePlayer.IsPlaying())
					{
						// If a "REC:" entry is selected, its prefix stays, so no playback device
						// matches the name and Start returns without playing.
						FilePlayer.PlayerName = this.ComboDevices.Text.Replace("PLAY:", "");
						FilePlayer.FileName = this.EditPlayFileName.Text;
						FilePlayer.Start();
					}
					break;

				case "FilePlayer.Stop()":
					FilePlayer.Stop();
					break;

				case "FileRecorder.Start()":
					if (!FileRecorder.IsRecording())
					{
						FileRecorder.RecorderName = this.ComboDevices.Text.Replace("REC:", "");
						FileRecorder.FileName = this.EditRecFileName.Text;
						FileRecorder.Start();
					}
					break;

				case "FileRecorder.Stop()":
					FileRecorder.Stop();
					break;
			}
		}

		private void TestWnd_Load(object sender, EventArgs e)
		{
			// The device list is filled before the commands are added, so its log lines come
			// first.
			InitDevList();
			ComboCommand.Items.Add("InitDevList");
			ComboCommand.Items.Add("TestAllMediaDevices");
			ComboCommand.Items.Add("FilePlayer.Start()");
			ComboCommand.Items.Add("FilePlayer.Stop()");
			ComboCommand.Items.Add("FileRecorder.Start()");
			ComboCommand.Items.Add("FileRecorder.Stop()");

			this.EditPlayFileName.Text = @"d:\tmp\money.wav";
			this.EditRecFileName.Text = @"d:\tmp\rec.wav";
		}
	}

	/// <summary>
	/// Forwards every sample that a recording device delivers to a file destination.
	/// </summary>
	public class TestRecorder : IDmSampleProcessor
	{
		public string RecorderName;
		public string FileName;
		public IDmDevice Recorder = null;
		public IDmSampleDst Dst = null;

		public TestRecorder()
		{
		}

		/// <summary>
		/// Takes the first recorder whose Id equals RecorderName. If a later step fails, the device
		/// is disposed and Recorder reset, so IsRecording stays false.
		/// </summary>
		public void Start()
		{
			if (IsRecording()) return;

			var man = SolrovanEnvironment.DmManagerImpl;
			if (man == null) return;

			var devices = man.GetMediaDevicesInfo();
			foreach (var info in devices)
			{
				if (info.IsRecorder && info.Id == RecorderName)
				{
					Recorder = man.CreateMediaDevice(info);
					break;
				}
			}
			if (Recorder == null) return;

			Dst = man.CreateMediaFile(FileName);
			if (Dst == null)
			{
				Recorder.Dispose();
				Recorder = null;
				return;
			}

			if (!Dst.AddStream(null, null))
			{
				Recorder.Dispose();
				Recorder = null;
				return;
			}

			if (!Dst.Start())
			{
				Recorder.Dispose();
				Recorder = null;
				return;
			}

			// Attaching happens only after Dst has started, so SetMediaSample has a destination
			// from its first call.
			Recorder.AddProcessor(this);
			Recorder.Start();
		}

		public void Stop()
		{
			if (Recorder == null) return;

			// The device is stopped and detached before Dst is disposed, so samples stop arriving
			// before the destination goes away.
			Recorder.Stop();
			Recorder.DelProcessor(this);
			Recorder.Dispose();
			Dst.Dispose();

			Recorder = null;
			Dst = null;
		}

		public bool IsRecording()
		{
			return (Recorder == null) ? false : true;
		}

		//IDmSampleProcessor
		public void SetMediaSample(IDmSample ms)
		{
			Dst.SetMediaSample(ms);
		}
	}

	/// <summary>
	/// The playback counterpart of TestRecorder: each sample the device delivers is handed to the
	/// opened file source.
	/// </summary>
	public class TestPlayer : IDmSampleProcessor
	{
		public string PlayerName;
		public string FileName;
		public IDmDevice Player = null;
		public IDmSampleSrc Source = null;

		public TestPlayer()
		{
		}

		public void Start()
		{
			if (IsPlaying()) return;

			var man = SolrovanEnvironment.DmManagerImpl;
			if (man == null) return;

			var devices = man.GetMediaDevicesInfo();
			foreach (var info in devices)
			{
				// Only non-recorder devices match, so a recorder Id in PlayerName leaves Player
				// null.
				if (info.IsRecorder == false && info.Id == PlayerName)
				{
					Player = man.CreateMediaDevice(info);
					break;
				}
			}
			if (Player == null) return;

			Source = man.OpenMediaFile(FileName);
			if (Source == null)
			{
				Player.Dispose();
				Player = null;
				return;
			}

			Player.AddProcessor(this);
			Player.Start();
		}

		public void Stop()
		{
			if (Player == null) return;

			Player.Stop();

			Player.DelProcessor(this);
			Player.Dispose();
			Source.Dispose();

			Player = null;
			Source = null;
		}

		public bool IsPlaying()
		{
			return (Player == null) ? false : true;
		}

		//IDmSampleProcessor
		public void SetMediaSample(IDmSample ms)
		{
			Source.GetMediaSample(ms);
		}
	}

	public class TestDmSampleProcessor : IDmSampleProcessor
	{
		public int Count = 0;
		/// <summary>
		/// Starts unsignaled and resets itself after releasing one waiter.
		/// </summary>
		public System.Threading.AutoResetEvent AutoEvent = new System.Threading.AutoResetEvent(false);

		public void Start()
		{
		}

		public void Stop()
		{
		}

		public void SetMediaSample(IDmSample ms)
		{
			// Signals the waiting test and counts each delivered sample; TestAllMediaDevices only
			// checks whether Count is nonzero.
			AutoEvent.Set();
			++Count;

			var buffers = ms.Buffers;
			int dbg_bufcnt = buffers.Count();
			foreach (var buf in buffers)
			{
				var rawb = buf.GetRawData();
				int dbg_raw = buf.DataSize;
			}
		}
	}
}

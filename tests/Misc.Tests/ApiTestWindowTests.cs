using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Host;
using Solrovan;
using Solrovan.SolrovanMedia;
using Xunit;

namespace Misc.Tests
{
    /// <summary>
    /// The API test window (088) as the host starts it, testing the devices of an audio device
    /// manager of the test's own.
    /// </summary>
    public class ApiTestWindowTests
    {
        [Fact]
        public void TestAllMediaDevicesFindsTheDataStreamOfEachDevice()
        {
            var devices = SolrovanEnvironment.DmManagerImpl;
            using (var host = new PluginHost())
            using (var form = new Form())
            {
                host.Start(new[] { "[apitest] SolrovanApiTest.TestWnd, SolrovanApiTest", "test_cmd InitDevList" });
                Assert.Empty(host.Errors);
                SolrovanEnvironment.DmManagerImpl = new Devices(new Device("Out 1", false, true), new Device("In 1", true, false));
                try
                {
                    var window = (Control)host.Plugins.Single(p => p.UniqueId == "apitest").Plugin;
                    form.Show();
                    Assert.True(((Solrovan.Plugins.IWindowPlugin)window).CreateChildWnd(form));
                    window.Controls.Find("ComboCommand", true)[0].Text = "TestAllMediaDevices";
                    ((Button)window.Controls.Find("BtnGo", true)[0]).PerformClick();

                    var log = ((TextBox)window.Controls.Find("textBox1", true)[0]).Lines.SkipWhile(l => l != "TestMediaDevices Start");
                    Assert.Equal(new[]
                    {
                        "TestMediaDevices Start",
                        "GetMediaDevicesInfo count=2",
                        "CreateMediaDevice Id=Out 1 IsRecorder=False",
                        "Data stream OK",
                        "CreateMediaDevice Id=In 1 IsRecorder=True",
                        // The recorder sends nothing.
                        "Data stream FAILED",
                        "TestMediaDevices FAILED. Errors=1",
                    }, log);
                }
                finally
                {
                    SolrovanEnvironment.DmManagerImpl = devices;
                }
            }
        }

        private class Devices : IDmManager
        {
            private readonly Device[] _devices;

            public Devices(params Device[] devices)
            {
                _devices = devices;
            }

            public List<IDmDeviceInfo> GetMediaDevicesInfo() => _devices.Cast<IDmDeviceInfo>().ToList();
            public IDmDevice CreateMediaDevice(IDmDeviceInfo info) => (Device)info;
            public void DeleteMediaDevice(IDmDevice device) => device.Dispose();
            public IDmSampleSrc OpenMediaFile(string file) => null;
            public IDmSampleDst CreateMediaFile(string file) => null;
            public IDmSample CreateMediaSample(List<IDmStreamInfo> streams) => null;
            public bool CopyFileAndConvertToMp3(string dst_file, IMediaElem elem, int bitrate) => false;
            public LoudnessCalcResult CalculateAudioLogLoudness(string log_path, DateTime time_from, DateTime time_to, double level_correction, Solrovan.Actions.IProgressCallback callback) => null;
        }

        /// <summary>
        /// A device that, while started, hands its processors a sample of one empty buffer every
        /// 10 ms on a thread of its own, if it sends at all.
        /// </summary>
        private class Device : IDmDeviceInfo, IDmDevice, IDmSample, IDmBuffer
        {
            private readonly bool _sends;
            private readonly List<IDmSampleProcessor> _processors = new List<IDmSampleProcessor>();

            public Device(string id, bool is_recorder, bool sends)
            {
                Id = id;
                IsRecorder = is_recorder;
                _sends = sends;
            }

            public string Id { get; }
            public bool IsRecorder { get; }
            public List<EDmType> MediaTypes => new List<EDmType> { EDmType.Audio };
            public List<IDmStreamInfo> Streams => new List<IDmStreamInfo>();
            public bool SetStreamFormat(int stream_index, IDmFormat format) => false;
            public volatile bool Started;
            public bool IsStarted => Started;

            public bool Start()
            {
                Started = true;
                if (_sends)
                {
                    // The first sample comes at once: the window waits only a second for one.
                    lock (_processors)
                        _processors.ForEach(p => p.SetMediaSample(this));
                    new Thread(() =>
                    {
                        while (IsStarted)
                        {
                            lock (_processors)
                                _processors.ForEach(p => p.SetMediaSample(this));
                            Thread.Sleep(10);
                        }
                    }).Start();
                }
                return true;
            }

            public void Stop() => Started = false;
            public void AddProcessor(IDmSampleProcessor processor)
            {
                lock (_processors)
                    _processors.Add(processor);
            }

            public void DelProcessor(IDmSampleProcessor processor)
            {
                lock (_processors)
                    _processors.Remove(processor);
            }
            public void Dispose() { }

            public DmTime AudioPosition { get; set; }
            public DmTime AudioDuration { get; set; }
            public List<IDmBuffer> Buffers => new List<IDmBuffer> { this };
            public int DataSize => 0;
            public IntPtr GetRawData() => IntPtr.Zero;
            public IDmStreamInfo StreamInfo => null;
        }
    }
}

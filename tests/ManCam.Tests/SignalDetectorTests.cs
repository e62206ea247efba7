using System.Collections.Concurrent;
using Solrovan.Events;
using Solrovan.Plugins;
using Xunit;

namespace ManCam.Tests
{
    /// <summary>
    /// The audio signal detector (004): it answers the visual radio module's status request.
    /// </summary>
    public class SignalDetectorTests
    {
        [Fact]
        public void StatusRequestOfTheVisualRadioModuleIsAnswered()
        {
            using (var host = new ManCamHost())
            {
                host.Start("[SignalDetector] Solrovan.ManCamSystem.Detector.SignalDetectorPlugin, SolrovanManCamSystem");
                var states = new BlockingCollection<IEvent>();
                var watcher = new DelegateEventReceiver(e => { states.Add(e); return null; }, "StatusWatcher");
                watcher.Subscribe("status", "VisualRadioPlugin", "SignalDetectorManagerPlugin", null);

                // The request goes to whoever subscribed to it, as the detector does at start.
                ManCamHost.Fire("get_status", "VisualRadioPlugin", "");
                IEvent state;
                Assert.True(states.TryTake(out state, 5000));
                watcher.Disconnect();
            }
        }
    }
}

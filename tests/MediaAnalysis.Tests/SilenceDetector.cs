using System.Runtime.Serialization;
using Solrovan;
using Solrovan.Plugins;
using Solrovan.SolrovanMedia;

namespace MediaAnalysis.Tests
{
    /// <summary>
    /// A detector plug-in of the analyser's "SignalDetect" extension point, as a detector
    /// assembly gives one: tunable, described, and reporting to the run's result.
    /// </summary>
    [Extender("SignalDetect")]
    public class SilenceDetector : IDmSampleDetector, ITunable, IDescription
    {
        public object TunableSettings { get; set; } = new SilenceSettings();
        public string Title => "Silence";
        public string Description => "Finds silence";
        public IDmSampleDetectResult Result { get; set; }
        public void Start() { }
        public void SetMediaSample(IDmSample ms) { }
        public void Stop() { }
    }

    [DataContract(Namespace = "test")]
    public class SilenceSettings
    {
        [DataMember]
        public int MaxSilenceMs { get; set; } = 2000;
    }
}

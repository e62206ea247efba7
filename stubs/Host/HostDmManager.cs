// Stand-in for the native host's audio device manager: this machine has no audio devices and
// no media codecs, so there is nothing to list, open or convert.
using System;
using System.Collections.Generic;
using Solrovan;
using Solrovan.Actions;
using Solrovan.SolrovanMedia;

namespace Host
{
    public class HostDmManager : IDmManager
    {
        public List<IDmDeviceInfo> GetMediaDevicesInfo() { return new List<IDmDeviceInfo>(); }
        public IDmDevice CreateMediaDevice(IDmDeviceInfo info) { return null; }
        public void DeleteMediaDevice(IDmDevice device) { }
        public IDmSampleSrc OpenMediaFile(string file) { return null; }
        public IDmSampleDst CreateMediaFile(string file) { return null; }
        public IDmSample CreateMediaSample(List<IDmStreamInfo> streams) { return null; }
        public bool CopyFileAndConvertToMp3(string dst_file, IMediaElem elem, int bitrate) { return false; }

        public LoudnessCalcResult CalculateAudioLogLoudness(string log_path, DateTime time_from, DateTime time_to, double level_correction, IProgressCallback callback)
        {
            return null;
        }
    }
}

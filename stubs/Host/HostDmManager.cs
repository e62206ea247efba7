// Stand-in for the native host's audio device manager: this machine has no audio devices and
// no media codecs, so there is nothing to list or open; a WAV file is copied as MP3 (NAudio and
// the LAME stand-in).
using System;
using System.Collections.Generic;
using System.IO;
using NAudio.Lame;
using NAudio.Wave;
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
        public bool CopyFileAndConvertToMp3(string dst_file, IMediaElem elem, int bitrate)
        {
            if (!File.Exists(elem.FileName))
                return false;
            using (var reader = new WaveFileReader(elem.FileName))
            using (var writer = new LameMP3FileWriter(dst_file, reader.WaveFormat, bitrate / 1000, null))
                reader.CopyTo(writer);
            return true;
        }

        public LoudnessCalcResult CalculateAudioLogLoudness(string log_path, DateTime time_from, DateTime time_to, double level_correction, IProgressCallback callback)
        {
            return null;
        }
    }
}

using System;
using System.Collections.Generic;
using Solrovan.Actions;

namespace Solrovan.SolrovanMedia
{
    /// <summary>
    /// Host's audio device and media file API: lists and opens devices, opens and creates media
    /// files, and makes samples to move media between them.
    /// </summary>
    public interface IDmManager
    {
        List<IDmDeviceInfo> GetMediaDevicesInfo();
        IDmDevice CreateMediaDevice(IDmDeviceInfo info);
        void DeleteMediaDevice(IDmDevice device);
        IDmSampleSrc OpenMediaFile(string file);
        IDmSampleDst CreateMediaFile(string file);

        /// <summary>
        /// Makes a sample with one buffer per given stream.
        /// </summary>
        IDmSample CreateMediaSample(List<IDmStreamInfo> streams);

        /// <summary>
        /// Writes the element's audio to dst_file as MP3; bitrate is in bit/s.
        /// </summary>
        bool CopyFileAndConvertToMp3(string dst_file, IMediaElem elem, int bitrate);

        /// <summary>
        /// Loudness of the audio logged under log_path between time_from and time_to.
        /// </summary>
        LoudnessCalcResult CalculateAudioLogLoudness(string log_path, DateTime time_from, DateTime time_to, double level_correction, IProgressCallback callback);
    }
}

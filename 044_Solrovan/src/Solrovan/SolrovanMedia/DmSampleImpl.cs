/*
 * Wraps a native media sample and exposes its audio position and duration as DmTime values counted
 * in ticks of 1/sample-rate seconds. Each setter rescales the incoming value to sample units. It
 * then calls fillAudio with that value and the sample's other, unchanged quantity, so setting one
 * never alters the other.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using D3API.Generic;
using Mdb.ADO;
using Solrovan.GenericCmn;
using Solrovan.Xml;
using Solrovan.Helpers;
using TaskProgress;
using Solrovan.Logics.Schedule;
using Solrovan.Msm.Data;
using Solrovan.Sys;
using Solrovan.Logics.Content;
using System.Xml.Serialization;
using System.ServiceModel;
using Solrovan.Logics.EnhancedContent;
using System.Data.Common;
using D3API.Common.Plugin;
using Solrovan.Actions;
using Reports;
using TestExecutor.Models;
using MusicCalc.CSource;
using System.Web.UI.WebControls.WebParts;
using CommonForms.TaskProgress;
using Solrovan.Integration.Controller;
using SinusGeneratorModels.Models;
using static Solrovan.DigiException;

namespace Solrovan.SolrovanMedia
{
  using DmSampleTime = Int64;

  internal class DmSampleImpl : IDmSample
  {
    /// <summary>
    /// The pointer is borrowed: nothing here frees it, and many wrappers may share one sample.
    /// </summary>
    public unsafe NMedia.MEDIA_SAMPLE* MediaSample;

    public unsafe DmSampleImpl(NMedia.MEDIA_SAMPLE* ms)
    {
        MediaSample = ms;
    }

    public unsafe DmTime AudioPosition 
    {
      get
      {
        // Example: at 44100 Hz with native time 88200, the result is Value 88200 over Ticks
        // 1/44100, which is 2 seconds.
        var ret = new DmTime();
        ret.Ticks.Num = 1;
        ret.Ticks.Den  = (Int32) mediap.MEDIA_SAMPLE_getAudioSampleRate(MediaSample);
        ret.Value = (Int64) mediap.MEDIA_SAMPLE_getAudioTime(MediaSample);
        GC.KeepAlive(this);
        return ret;
      }
      set
      {
        var duration = (UInt32) mediap.MEDIA_SAMPLE_getAudioDuration(MediaSample);
        // Multiplying before dividing limits truncation, but dividing by Den before multiplying by
        // Num still rounds down. For example, Value 3 in Ticks 1/2 at 48000 Hz gives 3*48000/2*1 =
        // 72000. A zero Den throws DivideByZeroException.
        var new_time = (DmSampleTime)value.Value * mediap.MEDIA_SAMPLE_getAudioSampleRate(MediaSample) / value.Ticks.Den * value.Ticks.Num;
        // The current duration is passed back unchanged, so only the position moves.
        mediap.MEDIA_SAMPLE_fillAudio(MediaSample, new_time, duration, 0u);
        GC.KeepAlive(this);
      }
    }

    public unsafe DmTime AudioDuration
    {
      get
      {
        var ret = new DmTime();
        ret.Ticks.Num = 1;
        ret.Ticks.Den = (Int32) mediap.MEDIA_SAMPLE_getAudioSampleRate(MediaSample);
        ret.Value = (Int64) mediap.MEDIA_SAMPLE_getAudioDuration(MediaSample);

        GC.KeepAlive(this);
        return ret;
      }
      set
      {
        // Example: Value 500 in Ticks 1/1000 at 44100 Hz gives 500*44100/1000*1 = 22050 samples.
        var new_duration = (UInt32)((DmSampleTime)(value.Value) * mediap.MEDIA_SAMPLE_getAudioSampleRate(MediaSample)/value.Ticks.Den*value.Ticks.Num);
        var time = (DmSampleTime) mediap.MEDIA_SAMPLE_getAudioTime(MediaSample);
        // The existing time is reused, so only the duration changes.
        mediap.MEDIA_SAMPLE_fillAudio(MediaSample, time, new_duration, 0u);
        GC.KeepAlive(this);
      }
    }
  }
}

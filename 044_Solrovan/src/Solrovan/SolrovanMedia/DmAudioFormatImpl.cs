/*
 * Wraps a native audio-format block and reads its type, sample rate, channel count and bit depth
 * through mediap calls. Format turns the stored block pointer into a format pointer on every
 * access. Destroy deletes the block once and nulls the pointer, so repeated Dispose calls and the
 * finalizer do not free it twice. Each getter calls GC.KeepAlive after its native call, so the
 * finalizer cannot run until that call has finished.
 */
using System;
using D3API.Generic;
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

namespace Solrovan.SolrovanMedia
{
  using System.Runtime.ExceptionServices;
  internal class DmAudioFormatImpl : IDmAudioFormat
  {
    /// <summary>
    /// Owned native block; Destroy releases it, and null means none is held or it is already freed.
    /// </summary>
    unsafe NMedia.MediaBlock* FormatPtr;

    private unsafe NMedia.AUDIO_FORMAT* Format
    {
      get
      {
        if (FormatPtr == null)
          return null;
        // The block is reinterpreted as a record table before the format pointer is read from it.
        var ret = mediap.AUDIO_FORMAT_CONST_PTR_Get((std.RecordTable*) FormatPtr);
        GC.KeepAlive(this);
        return ret;
          }
        }

    private void DisposeManaged()
    {
      Destroy();
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose(Boolean bdisposing)
      {
      // Both paths end in Destroy. The finalizer path only calls it if a block is still held.
      if (bdisposing)
        DisposeManaged();
      else
        DisposeUnmanaged();
      }

    public void Dispose()
      {
      Dispose(true);
      GC.SuppressFinalize(this);
      GC.KeepAlive(this);
      }

    ~DmAudioFormatImpl()
      {
      Dispose(false);
      }

    private unsafe void DisposeUnmanaged()
    {
      if (FormatPtr != null)
        Destroy();
      }

    public unsafe void Destroy()
    {
      if (FormatPtr != null)
        {
        // Nulling the pointer right after the delete makes any later Destroy a no-op.
        mediap.AUDIO_FORMAT_CONST_PTR_Delete(FormatPtr);
      }
      FormatPtr = null;
    }

    public unsafe object FormatId
    {
      get
      {
        // The native type code is returned boxed as an Int32 inside an object.
        object ret = (Int32) mediap.AUDIO_FORMAT_getType(Format);
        GC.KeepAlive(this);
        return ret;
      }
    }

    public unsafe int SamplesPerSec
    {
      get
      {
        var ret = (Int32) mediap.AUDIO_FORMAT_getSamplesPerSec(Format);
        GC.KeepAlive(this);
        return ret;
      }
    }

    public unsafe int Channels
    {
      get
      {
        var ret = (Int32) mediap.AUDIO_FORMAT_getChannels(Format);
        GC.KeepAlive(this);
        return ret;
      }
    }

    public unsafe int BitsPerSample
    {
      get
      {
        var ret = (Int32) mediap.AUDIO_FORMAT_getBitsPerSample(Format);
        GC.KeepAlive(this);
        return ret;
      }
    }
  }
}

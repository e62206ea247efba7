/*
 * Wraps a native audio device and forwards each sample it delivers to the registered processors.
 * Start opens the device's base part and IsStarted queries it. Destroy deletes the sound-procedure
 * helper and then closes the device, nulling the helper field so repeated calls skip it. If the
 * finalizer finds the device still set, it logs and asserts before destroying it. Streams always
 * yields a new empty list, and SetStreamFormat always reports false.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Linq;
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
using System.Runtime.ExceptionServices;

namespace Solrovan.SolrovanMedia
{
  internal class DmDeviceImpl : IDmDevice
  {
    unsafe ADEV* Adev;

    unsafe DmDeviceSndProcHelper* SndProcHelper;

    /// <summary>
    /// Every sample passed to SndProc is handed to each processor in this list, in list order.
    /// </summary>
    private readonly List<IDmSampleProcessor> Processors;

    private void DisposeManaged()
    {
      Destroy();
    }

    private unsafe void DisposeUnmanaged()
    {
      if (Adev != null)
        {
        // Reached only from the finalizer, so a device still open here was never disposed and is
        // reported before cleanup.
        const string message = "DmDeviceImpl was not disposed!!!";
        string location = @"D:\Runner\builds\ac37d55f\0\developers\solrovan\DLLS\CMN\SolrovanMediaApi.cpp Line:" + 338.ToString();
        DebugLog.DoDbgLog("ERR_MSG", "ASSERT", location + " " + message, EVT_LOG_TYPE.All);
        DebugLog.Assert(false, location, message);
        Destroy();
        }
    }

    /// <summary>
    /// Each processor gets its own DmSampleImpl wrapping the same native sample. With no processors
    /// nothing happens, and the result is true in every case.
    /// </summary>
    public unsafe Boolean SndProc(NMedia.MEDIA_SAMPLE* ms)
    {
      IDmSampleProcessor proc = null;
      // Adding or removing processors while this loop runs invalidates the List enumerator, and
      // MoveNext then throws.
      for (var e = Processors.GetEnumerator(); e.MoveNext(); )
      {
        proc = e.Current;
        proc.SetMediaSample(new DmSampleImpl(ms));
      }
      GC.KeepAlive(this);
      return true;
    }

    ~DmDeviceImpl()
    {
        Dispose(false);
      }

    public unsafe void Destroy()
    {
      // The helper is deleted and nulled before the device is closed, so a second Destroy skips
      // the delete.
      if (SndProcHelper != null)
        {
        mediap.DEVICE_SndProcHelperDelete(SndProcHelper);
        SndProcHelper = null;
        }
      if (Adev != null)
        Adev = mediap.ADEV_Need2Close(Adev);
      GC.KeepAlive(this);
    }

    #region IDmDevice Members

    public List<IDmStreamInfo> Streams
    {
      get 
        {
        // A new empty list is returned on each access.
        return new List<IDmStreamInfo>();
        }
    }

    /// <summary>
    /// The arguments are ignored and no format is applied.
    /// </summary>
    public bool SetStreamFormat(int stream_index, IDmFormat format)
    {
      bool ret = false;
      return ret;
    }

    public unsafe bool IsStarted
      {
      get
        {
        // Non-zero from the native check means open.
        bool ret = mediap.ADEV_BASE_isOpen(&Adev->base_) != 0;
        GC.KeepAlive(this);
        return ret;
        }
      }

    public unsafe bool Start()
      {
      var ret = mediap.ADEV_BASE_Open(&Adev->base_) != 0;
      GC.KeepAlive(this);
      return ret;
      }

      public void AddProcessor(IDmSampleProcessor processor)
      {
      Processors.Add(processor);
      GC.KeepAlive(this);
    }

    public void DelProcessor(IDmSampleProcessor processor)
    {
      Processors.Remove(processor);
      GC.KeepAlive(this);
    }
    #endregion

    #region IDisposable Members

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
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

    #endregion
  }
}

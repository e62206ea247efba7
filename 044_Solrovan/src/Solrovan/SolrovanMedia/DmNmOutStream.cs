/*
 * Owns a native output stream and its list of stream descriptions. Dispose and the finalizer both
 * route to Destroy, which deletes the native stream once and nulls it. A finalizer that still
 * finds the stream set logs and asserts before cleaning up, because reaching it means Dispose was
 * skipped. SuppressFinalize in Dispose keeps that report from appearing for correctly disposed
 * streams.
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
    public class DmNmOutStream : IDmSampleSrc
    {
    /// <summary>
    /// Released with SP_OUT_STREAM_Delete; null once destroyed.
    /// </summary>
    unsafe std.NativeBlockAlv* NativeStream;
    /// <summary>
    /// Streams returns this list instance itself, so callers share and can change it.
    /// </summary>
    List<IDmStreamInfo> MediaStreams;

    public List<IDmStreamInfo> Streams
      {
      get {return MediaStreams;}
      }

    private void DisposeManaged()
      {
      Destroy();
      }

    private unsafe void DisposeUnmanaged()
      {
      if (NativeStream != null)
        {
        // Only the finalizer reaches here with a live stream, which marks a missed Dispose.
        const string message = "DmNmOutStream was not disposed!!!";
        string location = @"D:\Runner\builds\ac37d55f\0\developers\solrovan\DLLS\CMN\SolrovanMediaApi.cpp Line:" + 557.ToString();
        DebugLog.DoDbgLog("ERR_MSG", "ASSERT", location + " " + message, EVT_LOG_TYPE.All);
        DebugLog.Assert(false, location, message);
        Destroy();
        }
      }

    ~DmNmOutStream()
      {
      Dispose(false);
      }

    unsafe public void Destroy()
      {
      // The early return makes repeated Destroy calls harmless.
      if (NativeStream == null)
        return;
      if (NativeStream != null)
        {
        mediap.SP_OUT_STREAM_Delete(NativeStream);
        NativeStream = null;
        }
      }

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

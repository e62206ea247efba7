/*
 * Gives disposal handling for a sample destination that writes to a file through a native media
 * writer. Explicit Dispose calls Destroy and suppresses finalization. The finalizer, finding the
 * writer still set, logs and asserts before destroying it. Streams reports null rather than an
 * empty list.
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
  public partial class DmSampleDstFile : IDmSampleDst
    {
    /// <summary>
    /// Non-null at finalization means Dispose was never called.
    /// </summary>
    unsafe NMedia.MEDIA_WRITER_EX* MediaWriter;
    String FileName;

    private void DisposeManaged()
      {
      Destroy();
      }

    private unsafe void DisposeUnmanaged()
      {
      if (MediaWriter != null)
        {
        const string message = "DmSampleDstFile was not disposed!!!";
        string location = @"D:\Runner\builds\ac37d55f\0\developers\solrovan\DLLS\CMN\SolrovanMediaApi.cpp Line:" + 402.ToString();
        DebugLog.DoDbgLog("ERR_MSG", "ASSERT", location + " " + message, EVT_LOG_TYPE.All);
        DebugLog.Assert(false, location, message);
        Destroy();
        }
      }

    #region IDmDevice Members

    /// <summary>
    /// Always null, so callers must check for null before iterating.
    /// </summary>
    public List<IDmStreamInfo> Streams
      {
      get 
        {
        List<IDmStreamInfo> ret = null;
        return ret;
        }
      }

    #endregion

    ~DmSampleDstFile()
      {
      Dispose(false);
      }

    #region IDisposable Members

    /// <summary>
    /// disposing true destroys directly. The finalizer path destroys only if the writer is still
    /// held, after asserting.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose(bool disposing)
      {
      if (disposing)
        DisposeManaged();
      else
        DisposeUnmanaged();
      }

    /// <summary>
    /// SuppressFinalize after an explicit dispose stops the leak report from firing later.
    /// </summary>
    public void Dispose()
      {
      Dispose(true);
      GC.SuppressFinalize(this);
      GC.KeepAlive(this);
      }

    #endregion
    }
  }

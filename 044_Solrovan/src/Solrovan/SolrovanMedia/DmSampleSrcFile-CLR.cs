/*
 * Gives disposal handling for a sample source read from a sound file, holding a native file
 * reference, its interface, play-state data and the stream list. Dispose and the finalizer both
 * lead to Destroy. When the finalizer still finds the sound file set, it logs and asserts first,
 * and SuppressFinalize in Dispose keeps that from happening after an explicit dispose.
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
  public partial class DmSampleSrcFile : IDmSampleSrc
    {
    /// <summary>
    /// Non-null at finalization marks a source that was never disposed.
    /// </summary>
    unsafe global::CSoundFileRef* SoundFile;
    unsafe global::ISoundFile* Interface;
    unsafe void* PlayStateData;
    /// <summary>
    /// Streams returns this list instance directly.
    /// </summary>
    List<IDmStreamInfo> MediaStreams;

    private void DisposeManaged()
      {
      Destroy();
      }

    private unsafe void DisposeUnmanaged()
      {
      // Only the finalizer path reaches this check, so a live file here is logged as a leak before
      // Destroy runs.
      if (SoundFile != null)
        {
        const string message = "DmDeviceImpl was not disposed!!!";
        string location = @"D:\Runner\builds\ac37d55f\0\developers\solrovan\DLLS\CMN\SolrovanMediaApi.cpp Line:" + 460.ToString();
        DebugLog.DoDbgLog("ERR_MSG", "ASSERT", location + " " + message, EVT_LOG_TYPE.All);
        DebugLog.Assert(false, location, message);
        Destroy();
        }
      }

    ~DmSampleSrcFile()
      {
      Dispose(false);
      }

    #region IDmDevice Members

    public List<IDmStreamInfo> Streams
      {
      get {return MediaStreams;}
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

/*
 * Gives a read-only view over a native media buffer pointer supplied by the creator, exposing its
 * data size and raw data address; the wrapper frees nothing.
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

namespace Solrovan.SolrovanMedia
{
  internal class DmBufferImpl : IDmBuffer
  {
    unsafe NMedia.MEDIA_BUFFER* BufPtr;

    public unsafe DmBufferImpl(NMedia.MEDIA_BUFFER* buf_ptr)
    {
      // The pointer is stored as given, with no null check and no ownership taken.
      BufPtr = buf_ptr;
    }

    public unsafe Int32 DataSize
    {
      get
      {
        var ret = (Int32) mediap.MEDIA_BUFFER_getDataSize(BufPtr);
        GC.KeepAlive(this);
        return ret;
      }
    }

    /// <summary>
    /// Returns the native data address itself; the bytes are neither copied nor freed by this
    /// wrapper.
    /// </summary>
    public unsafe IntPtr GetRawData()
    {
      var ret = (IntPtr) mediap.MEDIA_BUFFER_getRawData(BufPtr);
      GC.KeepAlive(this);
      return ret;
    }
  }
}

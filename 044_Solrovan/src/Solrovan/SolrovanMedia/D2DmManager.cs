/*
 * Implements IDmManager by disposing devices handed back to it and by creating file-backed sample
 * destinations.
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
  public class D2DmManager : IDmManager
    {
    #region IDmManager Members

    /// <summary>
    /// A null device is ignored. Any other device is disposed at once, releasing its native
    /// resources.
    /// </summary>
    public void DeleteMediaDevice(IDmDevice device)
      {
      IDmDevice tmp = device;
      if (tmp != null)
        tmp.Dispose();
      }

    /// <summary>
    /// The returned destination wraps the given file name and holds native resources that are
    /// released through its Dispose.
    /// </summary>
    public IDmSampleDst CreateMediaFile(String file)
      {
      IDmSampleDst tmp = new DmSampleDstFile(file);
      return tmp;
      }

    #endregion
    }
  }

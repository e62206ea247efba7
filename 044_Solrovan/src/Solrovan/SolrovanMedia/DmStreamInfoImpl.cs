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
  /// <summary>
  /// Immutable pair of a format and its info, stored as given; null arguments are kept.
  /// </summary>
  internal class DmStreamInfoImpl : IDmStreamInfo
  {
    IDmFormat _Format;
    IDmInfo _Info;
    public DmStreamInfoImpl(IDmFormat format, IDmInfo info)
    {
      _Format = format;
      _Info = info;
    }
    #region IDmStreamInfo Members

    public IDmFormat Format => _Format;
      public IDmInfo Info => _Info;
      #endregion
  }
}

/*
 * Takes a snapshot of a native device description. It copies the id string out of ADEV_INFO,
 * records whether the device is a recorder and lists Audio as the only media type.
 */
using System;
using System.Collections.Generic;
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
  internal class DmDeviceInfo : IDmDeviceInfo
  {
    unsafe public DmDeviceInfo(ADEV_INFO* adev_info, Boolean is_recorder)
      {
      // new String(char*) copies characters up to the terminator, so the native struct is not
      // referenced after construction.
      _Id = new String(adev_info->wszId);
      _IsRecorder = is_recorder;
      _MediaTypes = new List<EDmType>();
      _MediaTypes.Add(EDmType.Audio);
      GC.KeepAlive(this);
      }

    /// <summary>
    /// The backing fields are public and writable, so they can change even though the properties
    /// expose no setters.
    /// </summary>
    public string _Id;
    public string Id
      {
      get { return _Id; }
      }

    public bool _IsRecorder;
    public bool IsRecorder
      {
      get { return _IsRecorder; }
      }

    public List<EDmType> _MediaTypes;
    public List<EDmType> MediaTypes
      {
      get { return _MediaTypes; }
      }
  }

}

using D3API.Generic;
using Solrovan.Helpers;
using TaskProgress;
using Solrovan.Sys;
using System.Xml.Serialization;
using System.Data.Common;
using D3API.Common.Plugin;
using Solrovan.Actions;

namespace Solrovan.SolrovanMedia
{
  /// <summary>
  /// Holds a format and an info object for one stream, both stored as given at construction and
  /// returned unchanged.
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

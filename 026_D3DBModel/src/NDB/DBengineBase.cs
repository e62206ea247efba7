/*
 * Keeps the plain SQL Server connection string and, whenever it is set, derives the Entity
 * Framework connection string from it. The remaining classes are small data holders that DBEngine
 * fills and returns through the NDBAPI interfaces.
 */
using D3Model;
using NDBAPI;
using System;
using System.Data.EntityClient;

namespace NDB
{
    public abstract class DBEngineBase
    {
        private string _ConnectionString;
        public string ConnectionString
        {
            get { return _ConnectionString; }
            // Setting the value also rebuilds EntityConnectionString, so the two describe the same
            // database; until the first set, EntityConnectionString is null.
            set
            {
                _ConnectionString = value;
                EntityConnectionString = GetEntityConnectionString();
            }

        }

    protected string EntityConnectionString { get; set; }

    protected string GetEntityConnectionString()
    {
      EntityConnectionStringBuilder entityBuilder = new EntityConnectionStringBuilder();
      entityBuilder.Provider = "System.Data.SqlClient";
      var conceptualModel = "res://*/D3_DB_Model.csdl";
      var storageModel = "res://*/D3_DB_Model.ssdl";
      var mapping = "res://*/D3_DB_Model.msl";
      entityBuilder.Metadata = conceptualModel + "|" + storageModel + "|" + mapping;

      entityBuilder.ProviderConnectionString = ConnectionString;

      return entityBuilder.ToString();
    }
  }

  [System.Serializable]
  public class DbItem : IDbItem
  {
    public DbItem()
    {
    }

    public DbItem(uint dbIdentity)
    {
      this.DbIdentity = dbIdentity;
    }

    public uint DbIdentity { get; set; }
  }

  [System.Serializable]
  public class DbLink : IDbLink
  {
    public DbLink(uint dbIdentity, string linkType, int order)
    {
      this.LinkedItem = new DbItem(dbIdentity);
      this.LinkType = linkType;
      this.Order = order;
    }

    /// <summary>
    /// Creates LinkedItem up front so callers such as GetLinkedMediaItems can set its DbIdentity
    /// directly.
    /// </summary>
    public DbLink()
    {
      this.LinkedItem = new DbItem();
    }

    public IDbItem LinkedItem { get; set; }

    public string LinkType { get; set; }

    public int Order { get; set; }
  }

  [System.Serializable]
  public class FileLocation : IFileLocation
  {
    public FileLocation()
    { }

    public FileLocation(string filePath)
    {
      this.LocationPath = filePath;
    }

    public string LocationPath { get; set; }
  }

  public class LinkTypeItem : ILinkTypeItem
  {
    public IDbItem DbItem { get; set; }

    public string Str_id { get; set; }

    public string Name { get; set; }

    /// <summary>
    /// A new item has DbIdentity 0, which UpdateLinkTypeItems treats as a row to insert.
    /// </summary>
    public LinkTypeItem()
    {
      this.DbItem = new DbItem();
    }

    public LinkTypeItem(UInt32 dbIdentity, string str_id, string name)
    {
      this.DbItem = new DbItem(dbIdentity);
      this.Str_id = str_id;
      this.Name = name;
    }
  }

  [System.Serializable]
  public class MediaItem : IMediaItem
  {
    /// <summary>
    /// Both parts are created so GetRelatedMediaItems can fill DbIdentity and LocationPath in
    /// place.
    /// </summary>
    public MediaItem()
    {
      this.DbItem = new DbItem();
      this.Location = new FileLocation();
    }

    internal MediaItem(int dbId, string fullFilePath)
    {
      this.DbItem = new DbItem((UInt32)dbId);
      this.Location = new FileLocation(fullFilePath);
    }

    public IDbItem DbItem { get; set; }

    public IFileLocation Location { get; set; }

    /// <summary>
    /// Always null; no media details are loaded.
    /// </summary>
    public IMediaInfo MediaInfo { get { return null; } }
  }
}

/*
 * Adds two extended properties to media elements and writes the image pane's edits to the database
 * when the element is saved. GetProperty builds each property object on first request and caches
 * it in the element's DynamicData, the same slot SetProperty writes and the save methods read.
 * SaveInternal clears the cached count property, while SaveExternal takes the cached
 * ImagePanePropertyInfo and, if any item changed, unlinks deleted items, inserts new files as
 * media elements and then rewrites the full ordered link list. Item states drive the whole save:
 * Deleted, Inserted, Updated, Faulted and NotChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using D3API.Common.Helpers;
using D3API.Common.Plugin;
using D3Model;
using Solrovan;
using Solrovan.ExtProperty;
using Solrovan.Plugins;
using ImagePane.Plugin.Model;
using ImagePane.Plugin.Properties;
using NDB;
using Sys = Solrovan.Sys;
using Helper = ImagePane.Plugin.Helper;
using MediaItemState = ImagePane.Plugin.Model.MediaItemState;


namespace ImagePane.Plugin
{
   [Extender("MediaElemFields")]
   [DependsFrom(typeof(ImagePanePlugin))]
   public class ImagePaneSavePlugin : BasePlugin, IExtPropertyProvider
   {
      #region Private Fields

      private const string _saveExternal = "SaveExternal";
      /// <summary>
      /// Built once on first read and reused afterwards.
      /// </summary>
      private IEnumerable<IExtPropertyInfo> _properties;

      #endregion

      #region Constructor

      public ImagePaneSavePlugin()
      {
         Sys.DebugLog.Register(ImagePanePlugin.ImagePaneProperty, Resources.ComponentTitle, true);
      }

      #endregion

      #region Implement interface IExtPropertyProvider

      public IEnumerable<IExtPropertyInfo> Properties
      {
         get
         {
            if (_properties == null)
            {
               _properties = new IExtPropertyInfo[]
                            {
                               ImagePanePropertyInfo.EmptyItem,
                               ImagePaneCountPropertyInfo.EmptyItem
                            };
            }
            return _properties;
         }
      }


      /// <summary>
      /// Returns null for an invalid target or a null prop_info without touching DynamicData.
      /// </summary>
      public object GetProperty(object target, IExtPropertyInfo prop_info)
      {
         IMediaElem mediaTarget;
         IExtPropertyInfo result = null;
         if (!Helper.MediaElemHelper.TryValidateMediaItem(target, out mediaTarget) || prop_info == null)
         {
            return result;
         }
         //Если свойство уже было создано и добавленно в Dynamic property
         //если оно было найдено, то отдаем разработчику, если нет, то создаем новый экземпляр свойства
         if ((result = mediaTarget.DynamicData.GetProperty(prop_info.UID) as IExtPropertyInfo) != null)
         {
            return result;
         }
         // A UID matching neither string leaves result null, and that null is still stored under
         // the UID below.
         if (prop_info.UID == "ImagePaneCountPropertyInfo")
         {
            result = new ImagePaneCountPropertyInfo(mediaTarget);
         }
         else if (prop_info.UID == "ImagePanePropertyInfo")
         {
            result = new ImagePanePropertyInfo(mediaTarget);
         }
         //Проставляется в свойства после того, как они были созданны, нужно для кэширования
         mediaTarget.DynamicData.SetProperty(prop_info.UID, result);
         return result;
      }

      /// <summary>
      /// Writes into the same DynamicData slot that GetProperty reads; a value that is not an
      /// IExtPropertyInfo fails that cast, so GetProperty creates a new property and overwrites it.
      /// </summary>
      public void SetProperty(object target, IExtPropertyInfo prop_info, object value)
      {
         IMediaElem mediaTarget;
         if (Helper.MediaElemHelper.TryValidateMediaItem(target, out mediaTarget) && prop_info != null)
         {
            mediaTarget.DynamicData.SetProperty(prop_info.UID, value);
         }
      }

      /// <summary>
      /// Nothing is loaded here; GetProperty creates properties on demand.
      /// </summary>
      public void Load(object target)
      {
      }

      /// <summary>
      /// Returns true only when the target is a valid media element, its cached
      /// ImagePanePropertyInfo exists, and at least one item is in a state other than NotChanged;
      /// otherwise SaveExternal does nothing.
      /// </summary>
      private bool TryValidateMediaItem(object target, out IMediaElem mediaTarget, out ImagePanePropertyInfo propertyInfo)
      {
         bool result;
         if (result = Helper.MediaElemHelper.TryValidateMediaItem(target, out mediaTarget))
         {
            propertyInfo = mediaTarget.DynamicData.GetProperty("ImagePanePropertyInfo") as
                           ImagePanePropertyInfo;
            result = propertyInfo != null && propertyInfo.Items.Any(o => o.State != MediaItemState.NotChanged);
         }
         else
         {
            propertyInfo = null;
         }
         return result;
      }

      public void SaveInternal(object target, ISerializeOptions opt)
      {
         IMediaElem mediaTarget;
         if (Helper.MediaElemHelper.TryValidateMediaItem(target, out mediaTarget))
         {
            // Clearing the cache makes the next GetProperty build a new ImagePaneCountPropertyInfo
            // from the saved element.
            mediaTarget.DynamicData.SetProperty("ImagePaneCountPropertyInfo", null);
         }
      }

      public void SaveExternal(object target)
      {
         ImagePanePropertyInfo propertyInfo;
         IMediaElem mediaTarget;
         if (!TryValidateMediaItem(target, out mediaTarget, out propertyInfo))
         {
            return;
         }
         //Удаление записей либо отвязка связанных элементов
         var deleted = propertyInfo.Items.Where(o => o.State == MediaItemState.Deleted).ToList();
         // A failed unlink is only logged; the deleted items are removed from Items either way, so
         // they are not retried on a later save.
         if (deleted.Any())
         {
            try
            {
               ImagePaneModel.DbEngine.RemoveLinkedMediaItems(propertyInfo.CurrentDbItem,
                                                              deleted.Select(o => o.DbItem));
            }
            catch (Exception squashed)
            {
               string expandedException = ExceptionToStringExpander.GetExpandedException(squashed);
               Sys.DebugLog.DoDbgLog(ImagePanePlugin.ImagePaneProperty, _saveExternal, expandedException, Sys.EVT_LOG_TYPE.olFIXED);
            }
            deleted.ForEach(o => propertyInfo.Items.Remove(o));
         }
         //Insert новых записей в базу
         foreach (var mediaItemWithState in propertyInfo.Items.Where(o => o.State == MediaItemState.Inserted))
         {
            // Set to Updated before the insert so that even an item already holding a database id
            // takes part in the relink below.
            mediaItemWithState.State = MediaItemState.Updated;
            // An id of 0 means the file has no database record yet; items with a nonzero id skip
            // the insert.
            if (mediaItemWithState.DbItem.DbIdentity == 0)
            {
               IMediaElem mediaItem = null;
               try
               {
                  mediaItem = Sys.MdbEngine.CreateMediaElemFromFile(mediaItemWithState.Location.LocationPath);
                  mediaItem.Type = propertyInfo.MediaType;
                  mediaItem.Category = mediaItemWithState.Categories;
                  mediaItem = Sys.MdbEngine.MdbInsert(mediaItem);
               }
               catch (Exception squashed)
               {
                  string expandedException = ExceptionToStringExpander.GetExpandedException(squashed);
                  Sys.DebugLog.DoDbgLog(ImagePanePlugin.ImagePaneProperty, _saveExternal, 
                                        string.Format("{0}: {1}", ImagePanePlugin.ImagePaneProperty, expandedException), Sys.EVT_LOG_TYPE.olFIXED);
                  mediaItemWithState.State = MediaItemState.Faulted;
               }
               // Also reached after an exception, since mediaItem then stays null, so such an item
               // is marked Faulted and its state logged twice.
               if (mediaItem == null)
               {
                  string error = string.Format("{0}: IMediaElem can not be a null", ImagePanePlugin.ImagePaneProperty);
                  Sys.DebugLog.DoDbgLog(ImagePanePlugin.ImagePaneProperty, _saveExternal, error, Sys.EVT_LOG_TYPE.olFIXED);
                  mediaItemWithState.State = MediaItemState.Faulted;
               }
               else
               {
                  mediaItemWithState.DbItem.DbIdentity = mediaItem.DbId;
               }
            }
         }
         //Создание массива DbLink с идентификаторами для связывания
         var remainder = propertyInfo.Items.Where(o => o.State != MediaItemState.Faulted).ToList();
         // Without at least one Updated item there is nothing new to link, so the existing links
         // are left as they are.
         if (!remainder.Any(o => o.State == MediaItemState.Updated)) 
                return;
         int i, count = remainder.Count;
         var links = new DbLink[count];
         for (i = 0; i < count; i++)
         {
            // The index is the item's position, so the order of Items sets the order of links:
            // items with ids 12, 7 and 30 give links (12, PictureProperty, 0), (7,
            // PictureProperty, 1) and (30, PictureProperty, 2).
            links[i] = new DbLink(remainder[i].DbItem.DbIdentity, ImagePaneModel.PictureProperty, i);
            // States are reset before the update runs; if the update throws they are marked
            // Updated again so the next save relinks them.
            remainder[i].State = MediaItemState.NotChanged;
         }
         try
         {
            ImagePaneModel.DbEngine.UpdateLinkedMediaItems(propertyInfo.CurrentDbItem, links);
         }
         catch (Exception squashed)
         {
            string expandedException = ExceptionToStringExpander.GetExpandedException(squashed);
            Sys.DebugLog.DoDbgLog(ImagePanePlugin.ImagePaneProperty, _saveExternal, expandedException, Sys.EVT_LOG_TYPE.olFIXED);
            remainder.ForEach(o => o.State = MediaItemState.Updated);
         }
      }

      #endregion
   }
}

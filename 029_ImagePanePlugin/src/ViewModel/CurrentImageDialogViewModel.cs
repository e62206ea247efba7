/*
 * View model for the single-image dialog that passes the media item's members through to the
 * wrapped item and keeps the window's placement in a settings node. Top and Left are read in the
 * constructor and pulled back inside the work area, Width and Height are read lazily on first use,
 * and SavePositionAndSize writes all four back using the same lambdas.
 */
using System;
using System.Windows;
using D3Model;
using Solrovan;
using Solrovan.Practices.Prism.Extender.View;
using Solrovan.Practices.Prism.Extender.ViewModel;
using ImagePane.Plugin.Helper;

namespace ImagePane.Plugin.ViewModel
{
   public class CurrentImageDialogViewModel : DialogValidatableViewModel, IMediaItem
   {
      #region Private Fields

      private readonly IMediaItem _mediaItems;
      private readonly IValueContainer _rootNode;
      private const double _offset = 100;

      #endregion

      #region Constructor

      /// <summary>
      /// Both arguments are required and checked before any settings are read.
      /// </summary>
      public CurrentImageDialogViewModel(IDialogWindow view, IMediaItem mediaItem, IValueContainer configurationNode)
         : base(view)
      {
         _rootNode = configurationNode;
         if (_rootNode == null)
         {
            throw new ArgumentNullException("Configuration Node (IValueContainer) cannot be a null");
         }
         _mediaItems = mediaItem;
         if (_mediaItems == null)
         {
            throw new ArgumentNullException("IMediaItem cannot be a null");
         }
         // Defaults place the window 100 units in from the work area's top-left corner when no
         // value is stored.
         ValueContainerLamdaHelper.GetValueWithDefault(_rootNode, ref _top, SystemParameters.WorkArea.Top + _offset,
                                                       () => Top);
         ValueContainerLamdaHelper.GetValueWithDefault(_rootNode, ref _left, SystemParameters.WorkArea.Left + _offset,
                                                       () => Left);
         CorrectPosition(ref _top, SystemParameters.WorkArea.Top, SystemParameters.WorkArea.Bottom, _offset);
         CorrectPosition(ref _left, SystemParameters.WorkArea.Left, SystemParameters.WorkArea.Right, _offset);

      }

      #endregion

      #region Свойства

      public IDbItem DbItem
      {
         get { return _mediaItems.DbItem; }
         set { _mediaItems.DbItem = value; }
      }

      public IFileLocation Location
      {
         get { return _mediaItems.Location; }
         set { _mediaItems.Location = value; }
      }

      public IMediaInfo MediaInfo
      {
         get { return _mediaItems.MediaInfo; }
      }

      /// <summary>
      /// A value below min becomes min + offset and one above max becomes max - offset; with a work
      /// area from 0 to 1040, a stored Top of -50 becomes 100 and 1200 becomes 940.
      /// </summary>
      private void CorrectPosition(ref double position, double min, double max, double offset)
      {
         if (position < min)
         {
            position = min + offset;
         }
         else if (position > max)
         {
            position = max - offset;
         }
      }

      public double Top
      {         
         get { return _top; }
         set { _top = value; }
      }

      public double Left
      {     
         get { return _left; }
         set { _left = value; }
      }

      public double Width
      {
         get
         {
            // Zero counts as not yet loaded, so the first read loads the stored width, defaulting
            // to 600, and setting Width to 0 makes the next read load it again.
            if (_width == 0)
            {
               ValueContainerLamdaHelper.GetValueWithDefault(_rootNode, ref _width, 600d, () => Width);
            }
            return _width;
         }
         set { _width = value; }
      }

      public double Height
      {
         get
         {
            if (_height == 0)
            {
               // Same lazy load as Width, defaulting to 480.
               ValueContainerLamdaHelper.GetValueWithDefault(_rootNode, ref _height, 480d, () => Height);
            }
            return _height;
         }
         set { _height = value; }
      }

      #endregion

      /// <summary>
      /// Reads go through the getters, so an unloaded Width or Height is loaded before being
      /// written back.
      /// </summary>
      public void SavePositionAndSize()
      {
         ValueContainerLamdaHelper.SetValue(_rootNode, Top, () => Top);
         ValueContainerLamdaHelper.SetValue(_rootNode, Left, () => Left);
         ValueContainerLamdaHelper.SetValue(_rootNode, Width, () => Width);
         ValueContainerLamdaHelper.SetValue(_rootNode, Height, () => Height);
      }

      #region Приватные поля

      private double _top;
      
      private double _left;

      private double _width;      

      private double _height;

      #endregion

   }
}

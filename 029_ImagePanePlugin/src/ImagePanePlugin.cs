/*
 * Hosts a WPF image pane inside a WinForms control so the host application can show it as a
 * property page for a media element. The host creates the window with CreateChildWnd, which builds
 * the view model and control that ObjectToGui, GuiToObject and SetWindowPosSize all need, so those
 * calls only take effect after it. ObjectToGui hands the edited media element to the view model,
 * and GuiToObject asks the view model to save and close. The view model also gets the settings
 * node from ConfigurationContainer, which is found or created once and then cached. DestroyWindow
 * clears both fields so a later CreateChildWnd starts fresh.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Solrovan;
using Solrovan.Helpers;
using Solrovan.Plugins;
using ImagePane.Plugin.Properties;
using NetHelpers.Localized;
using Sys = Solrovan.Sys;
using Unisex = Solrovan.Unisex;
using Helper = ImagePane.Plugin.Helper;
using ViewModel = ImagePane.Plugin.ViewModel;
using D3API.Common.Plugin;
using D3API.Common.Helpers;

namespace ImagePane.Plugin
{
   /// <summary>
   ///     Plugin interface implemenatation for ImageElem.
   /// </summary>
   [Extender("ElemProperties")]
   [LocalizedDisplayName(@"ComponentTitle", typeof(Resources))]
   [LocalizedDescription(@"Description", typeof(Resources))]
   [ResourceImage(@"image", typeof(Resources))]
   [LocalizedHelpURI(@"url_Help", typeof(Resources))]
   public class ImagePanePlugin : BasePlugin, IPropertyWnd, IWindow
   {
      #region Private Fields

      /// <summary>
      /// Serves both as the debug log category and as the name of the settings node; the save
      /// plugin logs under the same category.
      /// </summary>
      internal const string ImagePaneProperty = "ImagePane";
      private const string _createChildWndProp = "CreateChildWnd";
      private ViewModel.ImagePaneViewModel _wpfControlViewModel;
      private Control _winformsControl;
      private IValueContainer _configurationContainer;

      #endregion

      #region Constructor

      /// <summary>
      /// Registers the debug log category up front so the DoDbgLog calls made by the other methods
      /// have a category to write to.
      /// </summary>
      public ImagePanePlugin()
      {
         Sys.DebugLog.Register(ImagePaneProperty, Resources.ComponentTitle, true);
      }

      #endregion

      #region Implement interface IPropertyWnd

      public string PageId
      {
         // Without a site, every instance reports the same fixed id.
         get { return Site != null ? Site.UniqueId : "ImagePaneID"; }
      }

      public string PageName
      {
         get { return Resources.PageName; }
      }

      /// <summary>
      /// Returns true even when there is no view model, so the host always sees the page as
      /// applied; the missing view model is only logged.
      /// </summary>
      public bool GuiToObject(object object_to_edit)
      {
         if (_wpfControlViewModel != null)
         {
            _wpfControlViewModel.SaveChangesAndClose();
         }
         else
         {
            string error = string.Format("{0}: wpfControlViewModel not be a null when called method GuiToObject",
                                         ImagePaneProperty);
            Sys.DebugLog.DoDbgLog(ImagePaneProperty, "GuiToObject", error, Sys.EVT_LOG_TYPE.olERROR);
         }
         return true;
      }

      public void ObjectToGui(object object_to_edit)
      {
         IMediaElem mediaElem;
         // Quits when either check fails, so an object that is not a valid media element never
         // reaches the view model.
         if (!Helper.MediaElemHelper.TryValidateMediaItem(object_to_edit, out mediaElem) || _wpfControlViewModel == null)
         {
            string error = string.Format("{0}: ViewModel or object_to_edit not be a null when called method ObjectToGui",
                                         ImagePaneProperty);
            Sys.DebugLog.DoDbgLog(ImagePaneProperty, "ObjectToGui", error, Sys.EVT_LOG_TYPE.olFIXED);
            return;
         }
         _wpfControlViewModel.CurrentMediaElem = mediaElem;
      }

      public bool ValidateObject(object object_to_edit)
      {
         return true;
      }

      #endregion

      #region Internal methods

      /// <summary>
      /// Lazily finds the ImagePane node under the global settings, creating it with an empty value
      /// on first use, and keeps it for the plugin's lifetime so each window created later shares
      /// one node.
      /// </summary>
      protected IValueContainer ConfigurationContainer
      {
         get
         {
            if (_configurationContainer == null)
            {
               var settings = ((IPluginSitePersist) Site).GetSettingsNode(SettingsScope.GlobalSettings) as IValueContainerEditable;
               if ((_configurationContainer = settings.FindNode(ImagePaneProperty)) == null)
               {
                  _configurationContainer = settings.CreateNode(ImagePaneProperty, string.Empty);
               }
            }
            return _configurationContainer;
         }
      }

      #endregion

      #region Implement interface IWindow

      /// <summary>
      /// A window left from an earlier call is logged and destroyed first, so at most one control
      /// and view model exist at a time.
      /// </summary>
      public bool CreateChildWnd(object parent_window)
      {
         bool result = true;
         if (_winformsControl != null || _wpfControlViewModel != null)
         {
            string error =
               string.Format(
                             "{0}: winform control or view model not closed before created new wfcontrol",
                             ImagePaneProperty);
            Sys.DebugLog.DoDbgLog(ImagePaneProperty, _createChildWndProp, error, Sys.EVT_LOG_TYPE.olERROR);
            DestroyWindow();
         }
         //Create WPF user control
         var wpfControl = new ImagePaneUserControl();
         // The cast unboxes parent_window, so it must hold a boxed int; any other type throws
         // InvalidCastException here, before the control is created or parented.
         _wpfControlViewModel = new ViewModel.ImagePaneViewModel(wpfControl, (int) parent_window, ConfigurationContainer);
         //Create WinForms control
         _winformsControl = new Control();
         // ElementHost fills the WinForms control and carries the WPF control, so resizing the
         // outer control through SetWindowPosSize also resizes the WPF content.
         var wfHost = new ElementHost
                      {
                         Dock = DockStyle.Fill,
                         Child = wpfControl
                      };
         _winformsControl.Controls.Add(wfHost);
         try
         {
            Unisex.WindowRelator.SetParent(_winformsControl, parent_window);
         }
         catch(Exception e)
         {
            // A failed SetParent only makes the method return false; the control and view model
            // stay assigned until DestroyWindow.
            result = false;
            string expandedException = ExceptionToStringExpander.GetExpandedException(e);
            string error =
               string.Format(
                             "{0}: Can not set parrent to child window",
                             ImagePaneProperty);
            Sys.DebugLog.DoDbgLog(ImagePaneProperty, _createChildWndProp, error + expandedException, Sys.EVT_LOG_TYPE.olFIXED);
         }
         return result;
      }

      /// <summary>
      /// The coordinates are applied as given, in the parent's client space set up by
      /// CreateChildWnd.
      /// </summary>
      public void SetWindowPosSize(int x, int y, int cx, int cy)
      {
         if (_winformsControl != null)
         {
            _winformsControl.Location = new Point(x, y);
            _winformsControl.Size = new Size(cx, cy);
         }
         else
         {
            string error = string.Format("{0}: winforms control not created before set size",
                                         ImagePaneProperty);
            Sys.DebugLog.DoDbgLog(ImagePaneProperty, "SetWindowPosSize", error, Sys.EVT_LOG_TYPE.olERROR);
         }
      }

      /// <summary>
      /// Disposing the WinForms control also disposes its child controls, including the
      /// ElementHost; the view model reference is simply dropped.
      /// </summary>
      public void DestroyWindow()
      {
         _wpfControlViewModel = null;
         if (_winformsControl != null)
            _winformsControl.Dispose();
         _winformsControl = null;
      }

      #endregion
   }
}

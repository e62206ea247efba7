/*
 * Backs the pane that edits the images related to one media element. Everything is keyed to
 * CurrentMediaElem, and MediaItemCollection loads lazily from ImagePaneModel.DbEngine on first
 * read. The commands add files from disk or items from the database as Inserted, remove selected
 * items while keeping removed stored items as Deleted, and open an image dialog.
 * SaveChangesAndClose writes the remaining and deleted items as an ImagePanePropertyInfo into the
 * element's DynamicData when anything changed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Forms;

using ImagePane.Plugin.Helper;
using ImagePane.Plugin.Model;
using ImagePane.Plugin.View;

using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;

using D3API;
using D3API.Common;
using D3API.Common.Helpers;

using D3Model;

using NDB;

using Solrovan;
using Solrovan.ExtProperty;
using Solrovan.Practices.Prism.Extender.View;
using Solrovan.Practices.Prism.Extender.ViewModel;
using Solrovan.Sys;

namespace ImagePane.Plugin.ViewModel
{
    public class ImagePaneViewModel : Solrovan.Practices.Prism.Extender.ViewModel.ViewModel
    {
        #region -- Private fields --

        private readonly IView _userControl;
        private readonly IValueContainer _configurationNode;

        /// <summary>
        /// Window handle passed to the MdbEngine browse dialogs.
        /// </summary>
        private readonly int _hwnd_parent_window;

        private IMediaElem _currentMediaElem;
        private IDbItem _currentDbItem;
        private List<IDbLink> _linkedMediaItems;
        private ObservableCollection<MediaItemWithState> _mediaItemCollection;
        private IList<MediaItemWithState> _selectedMediaItems;
        /// <summary>
        /// Stored items removed from the collection, kept so SaveChangesAndClose can send them with
        /// state Deleted.
        /// </summary>
        private readonly List<MediaItemWithState> _deletedItems = new List<MediaItemWithState>();

        /// <summary>
        /// Matched against a file extension with IgnoreCase, so ".JPG" passes while ".gif" and
        /// ".tiff" do not.
        /// </summary>
        private const string _filterRegExp = "(jpeg|jpg|png|tif)$";
        /// <summary>
        /// Dialog filter listing the same four extensions as _filterRegExp.
        /// </summary>
        private const string _filterMask = "Image (*.jpeg; *.jpg; *.png; *.tif)| *.jpeg; *.jpg; *.png; *.tif";
        /// <summary>
        /// The last category used for added files, loaded from and saved back to the configuration
        /// node.
        /// </summary>
        private string _selectedCategory;

        private DelegateCommand _addFileCommand;
        private DelegateCommand _addItemCommand;
        private DelegateCommand _deleteCommand;
        private DelegateCommand<IMediaItem> _editImageCommand;

        #endregion // -- Private fields --

        public ImagePaneViewModel(IView view, int hwnd_window, IValueContainer configurationNode) :
            base(view)
        {
            _hwnd_parent_window = hwnd_window;
            _userControl = view;
            _configurationNode = configurationNode;
        }

        #region -- Public properties --

        public IMediaElem CurrentMediaElem
        {
            get
            {
                return _currentMediaElem;
            }
            // Changing the element resets the cached item, links, collection and pending
            // deletions. Those caches are filled again for the new element.
            set
            {
                // This is a reference comparison, so assigning the same element again keeps the
                // caches.
                if (_currentMediaElem != value)
                {
                    _currentMediaElem = value;
                    _currentDbItem = null;
                    _linkedMediaItems = null;
                    _mediaItemCollection = null;
                    _deletedItems.Clear();

                    // Raising MediaItemCollection makes bindings read the getter again, which
                    // loads the new element's items.
                    RaisePropertyChanged(() => MediaItemCollection);
                    // Both add commands depend on whether the new element has a database id.
                    AddItemCommand.RaiseCanExecuteChanged();
                    AddFileCommand.RaiseCanExecuteChanged();
                }
            }
        }

        protected IDbItem CurrentDbItem
        {
            get
            {
                // IsDbItem is false for a null element, so this returns null both with no element
                // and with a DbId of zero.
                if (!CurrentMediaElem.IsDbItem()) return null;

                // Cached until the element changes, because the setter sets the field back to
                // null.
                if (_currentDbItem == null) _currentDbItem = new DbItem(CurrentMediaElem.DbId);

                return _currentDbItem;
            }
        }

        protected List<IDbLink> LinkedMediaItems
        {
            get
            {
                // Loaded once per element; a thrown exception and a null result both cache an
                // empty list, so there is no retry until CurrentMediaElem changes.
                if (_linkedMediaItems == null)
                {
                    IDbLink[] dbLinks = null;
                    try
                    {
                        dbLinks = ImagePaneModel.DbEngine.GetLinkedMediaItems(CurrentDbItem);
                    }
                    catch (Exception e)
                    {
                        string err = ExceptionToStringExpander.GetExpandedException(e);
                        DebugLog.DoDbgLog("ImagePane", "ViewModel.LinkedMediaItems", err);
                    }
                   
                    if (dbLinks == null)
                    {
                        _linkedMediaItems = new List<IDbLink>();
                    }
                    else
                    {
                        _linkedMediaItems = new List<IDbLink>(dbLinks);
                    }
                }

                return _linkedMediaItems;
            }
        }

        public ObservableCollection<MediaItemWithState> MediaItemCollection
        {
            get
            {
                // Returns null, not an empty collection, while the element is missing or has no
                // database id.
                if (CurrentDbItem == null) return null;

                if (_mediaItemCollection != null) return _mediaItemCollection;

                IEnumerable<IMediaItem> linkedItems = null;
                try
                {
                    linkedItems = ImagePaneModel.DbEngine.GetRelatedMediaItems(new[] {CurrentDbItem});
                }
                catch (Exception e)
                {
                    string err = ExceptionToStringExpander.GetExpandedException(e);
                    DebugLog.DoDbgLog("ImagePane", "MediaItemCollection", err);
                }

                // A failed query and BadMdbEngine's null result both leave an empty collection,
                // cached like a real result.
                if (linkedItems != null)
                {
                    _mediaItemCollection = new ObservableCollection<MediaItemWithState>(
                        linkedItems.Select(o => new MediaItemWithState(o)));
                }
                else
                {
                    _mediaItemCollection = new ObservableCollection<MediaItemWithState>();
                }

                return _mediaItemCollection;
            }
        }

        public IList<MediaItemWithState> SelectedMediaItems
        {
            get
            {
                return _selectedMediaItems;
            }
            set
            {
                // Changing the selection reference re-evaluates DeleteCommand, whose CanExecute
                // only needs a non-null list.
                if (_selectedMediaItems!=value)
                {
                    _selectedMediaItems = value;
                    DeleteCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Only assigned by AddFileCommand, from the configuration node and from the category
        /// dialog.
        /// </summary>
        public string SelectedCategory
        {
            get
            {
                return _selectedCategory;
            }
        }
        #endregion // -- Public properties --

        public DelegateCommand AddFileCommand
        {
            get
            {
                // Created once on first read; the closure reads CurrentMediaElem when it runs, not
                // when it is created.
                if (_addFileCommand == null) _addFileCommand = new DelegateCommand(() =>
                {
                    var openFileDialog = new OpenFileDialog()
                    {
                        Multiselect = true,
                        Filter = _filterMask,
                    };

                    using (openFileDialog)
                    {
                        if (openFileDialog.ShowDialog() == DialogResult.OK)
                        {
                            // Loads the remembered category; when the stored value is missing or
                            // not a string, the field keeps its previous value.
                            _configurationNode.GetValue(ref _selectedCategory, () => SelectedCategory);
                            // An empty category is passed as null, so BrowseForDbCategories gets
                            // no initial categories.
                            string[] categories = string.IsNullOrEmpty(SelectedCategory) ? null : new string[] { SelectedCategory };

                            MediaType mediaType = CurrentMediaElem.Type;
                            // The dialog may change mediaType and categories; when it returns
                            // false, no files are added and the category is not saved.
                            if (MdbEngine.BrowseForDbCategories(_hwnd_parent_window, mediaType, ref mediaType, ref categories))
                            {
                                _selectedCategory = categories.FirstOrDefault();
                                // A static call: as an extension call, the container's own
                                // SetValue(string, object) would take the lambda as the value.
                                ValueContainerLamdaHelper.SetValue(_configurationNode, _selectedCategory, () => SelectedCategory);

                                // One list, shared by every file added in this run.
                                var attributes = categories.Select(o=>new AttributeValue(o)).ToList();
                                
                                foreach (var fileName in openFileDialog.FileNames)
                                {
                                    // Files from disk are wrapped as MediaItemLocal and marked
                                    // Inserted; only SaveChangesAndClose writes the changed
                                    // collection out.
                                    MediaItemWithState mediaItem = new MediaItemWithState(
                                        new MediaItemLocal(fileName), MediaItemState.Inserted, attributes);

                                    MediaItemCollection.Add(mediaItem);
                                }
                            }
                        }
                    }
                }
                    , () => CurrentMediaElem.IsDbItem());

                return _addFileCommand;
            }
        }

        public DelegateCommand AddItemCommand
        {
            get
            {
                if (_addItemCommand == null) _addItemCommand = new DelegateCommand(() =>
                {
                    int[] ids;
                    // Lists database items of the current element's type; ids is used only when
                    // the dialog returns true.
                    if (MdbEngine.BrowseForDbItems(_hwnd_parent_window, CurrentMediaElem.Type, out ids))
                    {
                        IEnumerable<IMediaItem> mediaItems;
                        try
                        {
                            mediaItems = ImagePaneModel.DbEngine.GetMediaItems(ids);
                        }
                        catch (Exception e)
                        {
                            string err = ExceptionToStringExpander.GetExpandedException(e);
                            DebugLog.DoDbgLog("ImagePane", "ViewModel.AddItemCommand", err);
                            // A failed lookup is logged and nothing is added.
                            return;
                        }

                        foreach (IMediaItem mediaItem in mediaItems)
                        {
                            // Only image extensions are accepted; for example, an item at clip.avi
                            // is skipped without notice.
                            if (Regex.IsMatch(Path.GetExtension(mediaItem.Location.LocationPath), _filterRegExp, RegexOptions.IgnoreCase))
                            {
                                MediaItemWithState item = new MediaItemWithState(mediaItem, MediaItemState.Inserted);
                                MediaItemCollection.Add(item);
                            }
                        }
                    }
                }
                    , () => CurrentMediaElem.IsDbItem());

                return _addItemCommand;
            }
        }

        public DelegateCommand DeleteCommand
        {
            get
            {
                if (_deleteCommand == null) _deleteCommand = new DelegateCommand(() =>
                {
                    foreach (var item in SelectedMediaItems)
                    {
                        // Inserted items were never stored, so they are simply dropped; any other
                        // item is marked Deleted and kept for the save.
                        if (item.State != MediaItemState.Inserted)
                        {
                            item.State = MediaItemState.Deleted;
                            _deletedItems.Add(item);
                        }

                        MediaItemCollection.Remove(item);
                    }
                }
                    , () => SelectedMediaItems != null);

                return _deleteCommand;
            }
        }

        public DelegateCommand<IMediaItem> EditImageCommand
        {
            get
            {
                // Opens CurrentImageDialog modally over this view for one item; the command is
                // disabled when the parameter is null.
                if (_editImageCommand == null) _editImageCommand = new DelegateCommand<IMediaItem>((mediaItem) =>
                {
                    var currentImageView = new CurrentImageDialog();
                    var viewModel = new CurrentImageDialogViewModel(currentImageView, mediaItem, _configurationNode);
                    viewModel.ShowDialog(_userControl);
                }
                    , (mediaItem) => mediaItem != null);

                return _editImageCommand;
            }
        }

        #region -- Public & Protected methods --
   
        public void SaveChangesAndClose()
        {
            // Without an element, or if MediaItemCollection was never read, there is nothing to
            // save.
            if (_currentMediaElem == null || _mediaItemCollection == null) return;

            List<MediaItemWithState> mediaItems = new List<MediaItemWithState>(_mediaItemCollection);

            // Deleted items are appended after the remaining ones; clearing them keeps a second
            // call from sending them twice.
            if (_deletedItems.Any())
            {
                mediaItems.AddRange(_deletedItems);
                _deletedItems.Clear();
            }
            else if (mediaItems.All(o => o.State == MediaItemState.NotChanged))
            {
                // No deletions and every item still NotChanged means no edit happened, so the
                // property is left as it was.
                return;
            }
            
            // For example, two unchanged items and one deleted item give a list of three, with the
            // last one in state Deleted.
            ImagePanePropertyInfo newPropInfo = new ImagePanePropertyInfo(
                mediaItems, _currentMediaElem.Type, CurrentDbItem);

            // Stored under ImagePanePropertyInfo.UIDProperty, the same value that class returns
            // from UID.
            _currentMediaElem.DynamicData.SetProperty(ImagePanePropertyInfo.UIDProperty, newPropInfo);
        }

        #endregion // -- Public & Protected methods --
    }
}

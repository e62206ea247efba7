/*
 * Holds the shared list-editing logic for the configuration tabs. A derived class supplies the
 * collection, a way to copy one model into another, and an editor dialog, and this base turns them
 * into add, edit, clone, delete and move commands. Every command that changes the list sets
 * HasChanges, and nothing here sets it back to false. The selection decides which commands are
 * available: edit, clone and delete need a selected item, and move up/down ask the collection
 * extension whether the current item can move.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using CommonUtils;
using CommonUtils.Collections;
using CommonUtils.ModelProviders;
using Newtonsoft.Json;
using VisualRadioPlugin.BL.Models;
using VisualRadioPlugin.Properties;
using WpfUtils.Notifiers;
using WpfUtils.Windows.BaseViewModels.Dialogs;

namespace VisualRadioPlugin.ViewModels.Dialogs.CommonDialogs.Tabs.ExternalViewModels
{
    public abstract class BaseConfigViewModel<TModel> : BaseNotifier
        where TModel : BaseModel, new()
    {
        protected readonly ModelIdProvider ModelIDProvider;
        private TModel _selectedItem;

        public BaseConfigViewModel(ModelIdProvider model_id_provider)
        {
            ModelIDProvider = model_id_provider;

            AddCommand = new RelayCommand(Add);
            EditCommand = new RelayCommand(Edit, () => SelectedItem != null);
            CloneCommand = new RelayCommand(Clone, () => SelectedItem != null);
            DeleteCommand = new RelayCommand(Delete, () => SelectedItem != null);
            SetUpClickCommand = new RelayCommand(SetUpClick, CanSetUpClick);
            SetDownClickCommand = new RelayCommand(SetDownClick, CanSetDownClick);
        }

        public abstract ObservableCollection<TModel> Items { get; }

        public ICommand AddCommand { get; }

        public ICommand EditCommand { get; }

        public ICommand CloneCommand { get; set; }

        public ICommand DeleteCommand { get; }

        public ICommand SetUpClickCommand { get; }

        public ICommand SetDownClickCommand { get; }

        public virtual TModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                // Assigning the item that is already selected raises no change notification.
                if (EqualityComparer<TModel>.Default.Equals(value, _selectedItem)) return;
                _selectedItem = value;
                OnPropertyChanged();
            }
        }

        private void SetUpClick()
        {
            // The move extension returns the item to keep selected, and assigning it back keeps
            // the selection on the moved item.
            SelectedItem = Items.MoveItemUp(SelectedItem);
        }

        private bool CanSetUpClick()
        {
            return Items.CanMoveItemUp(SelectedItem);
        }

        private void SetDownClick()
        {
            SelectedItem = Items.MoveItemDown(SelectedItem);
        }

        private bool CanSetDownClick()
        {
            return Items.CanMoveItemDown(SelectedItem);
        }

        protected abstract TModel UpdateModel(TModel dst, TModel src);

        protected abstract bool ShowEditorDialog(TModel model, EditorDialogMode mode);

        protected virtual void Add()
        {
            TModel item = new TModel();
            // The new model goes through the editor first. It gets an id and enters the list only
            // if the dialog is accepted, so a cancelled add leaves the list untouched.
            if (ShowEditorDialog(item, EditorDialogMode.Add) == false) return;
            item.Id = ModelIDProvider.GenerateId(item);
            Items.Add(item);
            SelectedItem = item;
            HasChanges = true;
        }

        protected virtual void Edit()
        {
            TModel item = SelectedItem;
            if (item == null) return;
            // The dialog edits a copy built by UpdateModel, so a cancel leaves the original
            // unchanged. On acceptance the copy is written back into the same instance, which
            // keeps its position in the list and every reference to it.
            var editedCopy = UpdateModel(new TModel(), item);
            if (ShowEditorDialog(editedCopy, EditorDialogMode.Edit) == false) return;
            UpdateModel(item, editedCopy);
            HasChanges = true;
        }

        protected virtual void Clone()
        {
            TModel item = SelectedItem;
            if (item == null) return;
            // A JSON round trip produces a copy that shares no nested objects with the source. The
            // copy then gets its own id, and named models get the copy suffix added to their name.
            TModel item_json = JsonConvert.DeserializeObject<TModel>(JsonConvert.SerializeObject(item));
            item_json.Id = ModelIDProvider.GenerateId(item_json);
            if (item_json is BaseNamedModel model)
            {
                model.Name = $"{model.Name} {Resources.TheCopy}";
            }

            Items.Add(item_json);
            SelectedItem = item_json;
            HasChanges = true;
        }

        protected virtual void Delete()
        {
            if (SelectedItem == null) return;
            if (Items.Contains(SelectedItem)) Items.Remove(SelectedItem);
            // After the removal the first remaining item is selected, or nothing if the list is
            // now empty.
            SelectedItem = Items.FirstOrDefault();
            HasChanges = true;
        }

        private bool _hasChanges;
        public bool HasChanges
        {
            get { return _hasChanges; }
            set
            {
                if (value == _hasChanges) return;
                _hasChanges = value;
                OnPropertyChanged();
            }
        }
    }
}

/*
 * Backs a settings tab that edits a caller-supplied list of video encoding templates in place. Add
 * appends a default template and selects it, and Delete removes the selected template after asking
 * the user, then picks a new selection. The Resolutions and AudioBitRates lists feed the editing
 * controls. Edits go straight into the shared collection, so validation and model write-back have
 * nothing to do and both report success.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using PodCasts.Infrastructure.Domain;
using PodCasts.Settings.Models.Templates;
using WpfUtils.Notifiers;
using WpfUtils.Windows.Helpers;

namespace PodCasts.Settings.ViewModels.Templates
{
    public class VideoEncodingTemplatesTabViewModel : BaseTabEditorDialogViewModel
    {
        private VideoEncodingTemplate _selectedItem;
        public VideoEncodingTemplatesTabViewModel(ObservableCollection<VideoEncodingTemplate> templates) : base(Properties.Resources.VideoEncodingSetingsTemplates)
        {
            AddCommand = new RelayCommand(Add);
            DeleteCommand = new RelayCommand(Delete, () => SelectedItem != null);
            // A null argument becomes an empty collection, so Items is never null for Add, Delete
            // or the selection helper.
            Items = templates ?? new ObservableCollection<VideoEncodingTemplate>();
            // Distinct drops the repeats that Enum.GetValues yields when two enum names share one
            // value.
            Resolutions = Enum.GetValues(typeof(VideoResolution)).Cast<VideoResolution>().Distinct().ToList();
            // Copy is left out, so a template can only pick a concrete audio bit rate here.
            AudioBitRates = Enum.GetValues(typeof(AudioBitRate)).Cast<AudioBitRate>().Where(x => x != AudioBitRate.Copy).Distinct().ToList();
        }
        public ObservableCollection<VideoEncodingTemplate> Items { get; set; }
        public VideoEncodingTemplate SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (Equals(value, _selectedItem))
                    return;
                _selectedItem = value;
                OnPropertyChanged(nameof(SelectedItem));
            }
        }
        public List<AudioBitRate> AudioBitRates { get; }
        public List<VideoResolution> Resolutions { get; }

        public ICommand AddCommand { get; }
        private void Add()
        {
            var model = VideoEncodingTemplate.Default;
            Items.Add(model);
            SelectedItem = model;
        }
        public ICommand DeleteCommand { get; }
        private void Delete()
        {
            MessageBoxHelper.AskToExecuteAction(Properties.Resources.DeleteTemplateQuestion,
                () =>
                {
                    Items.Remove(SelectedItem);
                    SetFirstOrDefaultSelection();
                }
            );
        }
        public override string WindowTitle { get; set; }
        protected override void ModelToViewModel() => SetFirstOrDefaultSelection();
        protected override bool CheckViewModel() => true;
        protected override bool ViewModelToModel() => true;
        /// <summary>
        /// Selects the template whose Description sorts first, or null when Items is empty, which
        /// also disables DeleteCommand.
        /// </summary>
        private void SetFirstOrDefaultSelection() => SelectedItem = Items.OrderBy(x => x.Description).FirstOrDefault();
    }
}

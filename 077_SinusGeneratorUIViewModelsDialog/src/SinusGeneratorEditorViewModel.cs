namespace SinusGenerator.UI.ViewModels.Dialogs
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Runtime.CompilerServices;
	using Properties;
	using Utils;
	using WpfUtils.Windows.BaseViewModels.Dialogs;

	/// <summary>
	/// Edits copies of a generator's fields and writes them back only if all checks pass (the
	/// generator counterpart of SinusDetectorEditorViewModel).
	/// </summary>
	public class SinusGeneratorEditorViewModel : BaseEditorDialogViewModel
	{
		private readonly SinusGeneratorBrowserViewModel _browser;
		private readonly EditorMode _creatingMode;

		private bool   _enabled;
		private string _name;
		private string _device;
		private int    _frequency;

		public sealed override string WindowTitle { get; set; }

		public IReadOnlyCollection<string> Devices => _browser.PlaybackDevices;

		public Models.SinusGeneratorConfig Item { get; }

		public SinusGeneratorEditorViewModel(Models.SinusGeneratorConfig item, SinusGeneratorBrowserViewModel browser, EditorMode creating_mode)
		{
			_browser = browser;
			_creatingMode = creating_mode;
			Item = item;

			switch (creating_mode)
			{
				case EditorMode.New:
					WindowTitle = Resources.NewSinusGenerator;
					break;
				case EditorMode.Edit:
					WindowTitle = Resources.EditSinusGenerator;
					break;
				case EditorMode.Copy:
					WindowTitle = Resources.CopySinusGenerator;
					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(creating_mode), creating_mode, null);
			}

			ModelToViewModel();
		}

		public bool Enabled
		{
			get => _enabled;
			set
			{
				_enabled = value;
				OnPropertyChanged();
				Validate();
			}
		}

		public string Name
		{
			get => _name;
			set
			{
				_name = value;
				OnPropertyChanged();
				Validate();
			}
		}

		public string Device
		{
			get => _device;
			set
			{
				_device = value;
				OnPropertyChanged();
				Validate();
			}
		}

		public int Frequency
		{
			get => _frequency;
			set
			{
				_frequency = value;
				OnPropertyChanged();
				Validate();
			}
		}

		protected sealed override void ModelToViewModel()
		{
			Enabled = Item.Enabled;
			Name = Item.Name;
			Device = Item.Device;
			Frequency = Item.Frequency;
		}

		protected override bool CheckViewModel()
		{
			return !string.IsNullOrWhiteSpace(Name) && Devices.Contains(Device) && Frequency > 0;
		}

		protected override bool ViewModelToModel()
		{
			if (!CheckViewModel())
				return false;
			Item.Enabled = Enabled;
			Item.Name = Name;
			Item.Device = Device;
			Item.Frequency = Frequency;
			return true;
		}

		private void Validate([CallerMemberName] string property_name = null)
		{
			switch (property_name)
			{
				case nameof(Name):
					List<string> namesErrors = new List<string>();
					if (string.IsNullOrWhiteSpace(Name))
					{
						namesErrors.Add(Resources.NameCannotBeEmpty);
					}
					if (_creatingMode != EditorMode.Edit || Name != Item.Name)
					{
						if (_browser.Items.Any(x => x.Name == Name))
						{
							namesErrors.Add(Resources.ThisNameIsAlreadyInUse);
						}
					}
					PropertiesErrors[nameof(Name)] = namesErrors;
					OnErrorsChanged(nameof(Name));
					break;
				case nameof(Device):
					List<string> deviceErrors = new List<string>();
					if (!Devices.Contains(Device))
					{
						deviceErrors.Add(Resources.DeviceIsNotSelect);
					}
					PropertiesErrors[nameof(Device)] = deviceErrors;
					OnErrorsChanged(nameof(Device));
					break;
				case nameof(Frequency):
					List<string> freqErrors = new List<string>();
					if (Frequency <= 0)
					{
						freqErrors.Add(Resources.FrequencyMustBeMoreThanZero);
					}
					PropertiesErrors[nameof(Frequency)] = freqErrors;
					OnErrorsChanged(nameof(Frequency));
					break;
			}
		}
	}
}

/*
 * Backs the dialog that creates, edits or copies one SinusDetectorConfig. The constructor copies
 * the config's four fields into editable properties. Each setter raises PropertyChanged and then
 * validates its property against the detector browser's Items and PlaybackDevices, filling
 * PropertiesErrors. ViewModelToModel writes the fields back into Item only when CheckViewModel
 * passes.
 */
namespace SinusGenerator.UI.ViewModels.Dialogs
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Runtime.CompilerServices;
	using WpfUtils.Notifiers;
	using Properties;
	using Utils;
	using WpfUtils.Windows.BaseViewModels.Dialogs;

	public class SinusDetectorEditorViewModel : BaseEditorDialogViewModel
	{
		#region Private fields

		private readonly SinusDetectorBrowserViewModel    _browser;
		private readonly EditorMode _creatingMode;

		private bool        _enabled;
		private string      _name;
		private string      _device;
		private int         _frequency;

		#endregion

		#region Properties

		/// <summary>
		/// Заголовок окна
		/// </summary>
		public sealed override string  WindowTitle { get; set; }

		public IReadOnlyCollection<string> Devices => _browser.PlaybackDevices;

		public Models.SinusDetectorConfig Item { get; }

		#endregion

		#region Construction

		/// <summary>
		/// Конструктор.
		/// </summary>
		public SinusDetectorEditorViewModel(Models.SinusDetectorConfig item, SinusDetectorBrowserViewModel browser, EditorMode creating_mode)
		{
			// _browser, _creatingMode and Item are assigned before ModelToViewModel runs, because
			// its setters call Validate, which reads all three.
			_browser = browser;
			_creatingMode = creating_mode;
			Item = item;

			// Установка заголовка
			switch (creating_mode)
			{
				case EditorMode.New:
					WindowTitle = Properties.Resources.NewSinusDetector;
					break;
				case EditorMode.Edit:
					WindowTitle = Properties.Resources.EditSinusDetector;
					break;
				case EditorMode.Copy:
					WindowTitle = Properties.Resources.CopySinusDetector;
					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(creating_mode), creating_mode, null);
			}

			ModelToViewModel();
		}

		#endregion

		/// <summary>Вкл/выкл.</summary>
		public bool Enabled
		{
			get => _enabled;
			set
			{
				_enabled = value;
				OnPropertyChanged();
				// Validate receives "Enabled" through CallerMemberName and has no case for it, so
				// this property never produces errors.
				Validate();
			}
		}

		public string                        Name          { get => _name;
			set
			{
				_name = value;
				OnPropertyChanged();
				Validate();
			} }

		public string Device { get => _device; set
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

		#region Private methods

		/// <inheritdoc />
		/// <summary>
		/// Инициализация полей представления
		/// </summary>
		protected sealed override void ModelToViewModel()
		{
			Enabled = Item.Enabled;
			Name = Item.Name;
			Device = Item.Device;
			Frequency = Item.Frequency;
		}

		protected override bool CheckViewModel()
		{
			// Applies the same rules as Validate, except for the duplicate-name test. A null
			// Device fails Contains unless the device list holds a null entry, e.g. when there are
			// no playback devices.
			if (string.IsNullOrWhiteSpace(Name) ||
				!Devices.Contains(Device)||
				Frequency<=0)
			{
				return false;
			}
			return true;
		}

		/// <inheritdoc />
		protected override bool ViewModelToModel()
		{
			// On failure it returns false and Item keeps its earlier values.
			if (!CheckViewModel())
				return false;
			Item.Enabled = Enabled;
			Item.Name = Name;
			Item.Device    = Device;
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
					// Повторяющихся быть не может.
					if (_creatingMode != EditorMode.Edit || Name != Item.Name)
					{
						if (_browser.Items.Any(x => x.Config?.Name == Name))
						{
							namesErrors.Add(Resources.ThisNameIsAlreadyInUse);
						}
					}

					// Storing an empty list clears earlier errors for the property.
					// OnErrorsChanged tells bindings to re-read them.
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

		#endregion
	}
}

/*
 * Lists sinus detectors for a browser dialog and turns its add, edit, copy, delete and on/off
 * commands into calls on an IController of SinusDetectorConfig. Each config is wrapped in a
 * SinusDetector row that also carries the live SinusDetectorState from the state provider. The
 * controller's DataChanged event and the provider's StateChanged event are queued onto the
 * dispatcher captured at construction. There, ReloadItems rebuilds the whole list, while state
 * updates patch single rows. Before calling the controller, the commands store the affected Id in
 * _selectedItemId so that the reload which follows can select that row again.
 */
namespace SinusGenerator.UI.ViewModels.Dialogs
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;
	using System.Windows.Input;
	using System.Windows.Threading;
	using CommonUtils;
	using CommonUtils.Annotations;
	using CommonUtils.Collections;
	using D23API.Crud;
	using Newtonsoft.Json;
	using SinusGenerator.Models;
	using WpfUtils.Notifiers;
	using WpfUtils.Windows.BaseViewModels.Dialogs;
	using Properties;
	using Utils;

	/// <summary>
	/// Синус детекторы.
	/// </summary>
	public class SinusDetectorBrowserViewModel : BaseBrowserDialogViewModel
	{
		#region Fields

		/// <summary>
		/// Captured on the thread that constructs the view model. Both event handlers queue their
		/// work here, so Items and row states are changed on that thread whichever thread raises
		/// the events.
		/// </summary>
		private readonly Dispatcher wndDispatcher                     = Dispatcher.CurrentDispatcher;
		private readonly IController<SinusDetectorConfig> _controller;
		private readonly IStateProvider<SinusDetectorState>  _stateProvider;

		private SinusDetector _selectedItem;
		/// <summary>
		/// Id of the row to reselect after the next ReloadItems. Only the command handlers set it,
		/// not the SelectedItem setter, so a reload restores the row last acted on. While it is
		/// null, the first row is chosen.
		/// </summary>
		private string        _selectedItemId;

		#endregion
		#region Properties

		/// <summary>
		/// Заголовок окна
		/// </summary>
		public sealed override string WindowTitle { get; set; }

		/// <summary>
		/// Элементы для СПИСКА
		/// </summary>
		public ResettableObservableCollection<SinusDetector> Items { get; } = new ResettableObservableCollection<SinusDetector>();

		/// <summary>
		/// Shared with SinusDetectorEditorViewModel through its Devices property, where a
		/// detector's Device must be one of these strings. AddClick takes the first one as the
		/// default.
		/// </summary>
		public IReadOnlyCollection<string> PlaybackDevices { get; }

		/// <summary>
		/// Выбранный элемент
		/// </summary>
		public SinusDetector SelectedItem
		{
			get => _selectedItem;
			set
			{
				// Only a different instance raises PropertyChanged. ReloadItems always builds new
				// wrappers, so reselecting the same Id after a reload still notifies.
				if (ReferenceEquals(_selectedItem, value))
				{
					return;
				}
				_selectedItem = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Добавить блок.
		/// </summary>
		public ICommand AddClickCommand { get; }

		/// <summary>
		/// Редактировать блок
		/// </summary>
		public ICommand EditClickCommand { get; }

		/// <summary>
		/// Копировать блок
		/// </summary>
		public ICommand CopyClickCommand { get; }

		/// <summary>
		/// Удалить блок
		/// </summary>
		public ICommand DeleteClickCommand { get; }

		/// <summary>Вкл/Выкл.</summary>
		public ICommand SwitchEnabledClickCommand { get; }

		#endregion

		#region Construction

		/// <summary>
		/// Конструктор.
		/// </summary>
		public SinusDetectorBrowserViewModel([NotNull] IController<SinusDetectorConfig> controller,
			[NotNull]                                   IStateProvider<SinusDetectorState> state_provider,
			[NotNull]                                   IReadOnlyCollection<string> playback_devices)
		{
			_controller      = controller      ?? throw new ArgumentNullException(nameof(controller));
			_stateProvider   = state_provider  ?? throw new ArgumentNullException(nameof(state_provider));
			PlaybackDevices  = playback_devices ?? throw new ArgumentNullException(nameof(playback_devices));
			_controller.DataChanged += ControllerOnDataChanged;
			_stateProvider.StateChanged += StateProviderOnStateChanged;

			WindowTitle               = Resources.SinusDetector;
			AddClickCommand           = new RelayCommand(AddClick);
			// Edit, copy and delete act on SelectedItem and are disabled without one. Add and the
			// on/off toggle do not depend on the selection.
			EditClickCommand          = new RelayCommand(EditClick, o => SelectedItem != null);
			CopyClickCommand          = new RelayCommand(CopyClick, o => SelectedItem != null);
			DeleteClickCommand        = new RelayCommand(DeleteClick, o => SelectedItem != null);
			SwitchEnabledClickCommand = new RelayCommand(SwitchEnabledClick);
			// Fills Items during construction while _selectedItemId is still null, so the first
			// row starts selected.
			ReloadItems();
		}

		private void SwitchEnabledClick(object obj)
		{
			// The row to toggle arrives as the command parameter, not from SelectedItem. A
			// parameter that is not a SinusDetector, or a row whose Config is null, is ignored.
			if(!(obj is SinusDetector sd_control) || sd_control.Config == null) return;
			// The flag is flipped in place on the listed config before Update. Storing its Id
			// makes the following reload select this row.
			sd_control.Config.Enabled = !sd_control.Config.Enabled;
			try
			{
				_selectedItemId = sd_control.Config.Id;
				_controller.Update(sd_control.Config);
			}
			catch (Exception ex)
			{
				MessageBox.Show($"Controller error: {ex}", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
			}
		}

		#endregion
		#region Event handlers

		private void ControllerOnDataChanged(object sender, EventArgs e)
		{
			wndDispatcher.BeginInvoke((Action)ReloadItems);
		}

		private void StateProviderOnStateChanged(string id, SinusDetectorState state)
		{
			wndDispatcher.BeginInvoke((Action)(() =>
			{
				// A state for an Id not in Items, for example one arriving before the reload that
				// adds it, is dropped here. ReloadItems later pulls the current state for each row
				// through GetState.
				SinusDetector c = Items.FirstOrDefault(x => x.Config.Id == id);
				if(c == null) return;
				c.State = state;
			}));
		}

		#endregion
		#region Commands

		private void AddClick()
		{
			// The defaults pass through the editor's setters, so its Validate immediately reports
			// problems with them. For example, Name "Detector" is already listed, or a null Device
			// appears when there are no playback devices.
			SinusDetectorConfig t = new SinusDetectorConfig();
			// Null if there are no playback devices.
			t.Device    = PlaybackDevices.FirstOrDefault();
			t.Enabled=true;
			t.Frequency = 1000;
			t.Name      = "Detector";
			SinusDetectorEditorViewModel vm = new SinusDetectorEditorViewModel(t, this, EditorMode.New);
			IntPtr                    wih = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;
			if (SinusGeneratorDialogManager.ShowDialog(vm, wih) != true)
			{
				return;
			}
			try
			{
				// Set before Create so the reload raised by DataChanged reselects the new row. If
				// t.Id is null, that reload falls back to the first row.
				_selectedItemId = t.Id;
				_controller.Create(t);
			}
			catch (Exception ex)
			{
				MessageBox.Show($"Controller error: {ex}", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
			}
		}

		private void EditClick(object obj)
		{
			if (SelectedItem == null)
			{
				return;
			}
			// The JSON round trip gives the editor a separate copy, so a cancelled dialog leaves
			// the listed config unchanged.
			SinusDetectorConfig t = JsonConvert.DeserializeObject<SinusDetectorConfig>(JsonConvert.SerializeObject(SelectedItem.Config));
			SinusDetectorEditorViewModel vm = new SinusDetectorEditorViewModel(t, this, EditorMode.Edit);
			IntPtr                    wih = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;
			if (SinusGeneratorDialogManager.ShowDialog(vm, wih) != true)
			{
				return;
			}
			// The old config is kept so that, when Update throws, the wrapper is pointed back at
			// it and the row shows its state from before the edit.
			SinusDetectorConfig o = SelectedItem.Config;
			SelectedItem.Config = t;
			try
			{
				_selectedItemId = SelectedItem.Config.Id;
				_controller.Update(SelectedItem.Config);
			}
			catch (Exception ex)
			{
				SelectedItem.Config = o;
				MessageBox.Show($"Controller error: {ex}", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
			}
		}

		private void CopyClick(object obj)
		{
			if (SelectedItem == null)
			{
				return;
			}
			SinusDetectorConfig t = JsonConvert.DeserializeObject<SinusDetectorConfig>(JsonConvert.SerializeObject(SelectedItem.Config));
			// For a config named "Detector", the proposed copy is "Detector_new". In Copy mode the
			// editor checks that name against every listed row.
			t.Name = t.Name + "_new";
			SinusDetectorEditorViewModel vm = new SinusDetectorEditorViewModel(t, this, EditorMode.Copy);
			IntPtr                    wih = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;
			if (SinusGeneratorDialogManager.ShowDialog(vm, wih) != true)
			{
				return;
			}
			try
			{
				_selectedItemId = t.Id;
				_controller.Create(t);
			}
			catch (Exception ex)
			{
				MessageBox.Show($"Controller error: {ex}", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
			}
		}

		private void DeleteClick(object obj)
		{
			if (SelectedItem == null)
			{
				return;
			}
			var res = MessageBox.Show(Properties.Resources.DeleteItemQuestion, Properties.Resources.Warning,MessageBoxButton.YesNo, MessageBoxImage.Question);
			if(res!=MessageBoxResult.Yes) return;
			try
			{
				// After a successful delete no row has this Id, so the reload's Id lookup finds
				// nothing and the selection becomes null.
				_selectedItemId = SelectedItem.Config.Id;
				_controller.Delete(SelectedItem.Config.Id);
			}
			catch (Exception ex)
			{
				MessageBox.Show($"Controller error: {ex}", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
			}
		}

		#endregion

		#region Private methods

		private void ReloadItems()
		{
			Items.Clear();
			IEnumerable<SinusDetectorConfig> read_result = _controller.Read();
			if (read_result != null)
			{
				// Rows are sorted by Device descending, then by Frequency ascending. With devices
				// "B" and "A", B's rows come first, and within one device 500 comes before 1000.
				List<SinusDetector> reset_list = read_result
					.OrderByDescending(x=>x.Device)
					.ThenBy(x=>x.Frequency)
					.Select(x => new SinusDetector(x)).ToList();
				reset_list.ForEach(Items.Add);
			}
			foreach (SinusDetector sinus_detector in Items)
			{
				// Each row starts with the provider's current state; later changes arrive through
				// StateProviderOnStateChanged.
				sinus_detector.State= _stateProvider.GetState(sinus_detector.Config.Id);
			}
			// If the stored Id is no longer listed, FirstOrDefault yields null and nothing is
			// selected.
			SelectedItem = _selectedItemId == null? Items.FirstOrDefault() : Items.FirstOrDefault(x => x.Config?.Id == _selectedItemId);
		}

		#endregion

		/// <summary>
		/// One list row: the config from the controller plus its latest state. Each raises
		/// PropertyChanged when replaced, so the bound row refreshes when EditClick swaps the whole
		/// Config.
		/// </summary>
		public class SinusDetector : BaseNotifier
		{
			#region Properties

			private SinusDetectorConfig _config;
			private SinusDetectorState _state;
			
			public SinusDetector(SinusDetectorConfig config)
			{
				Config = config;
			}

			public SinusDetectorConfig Config { get => _config;
				set
				{
					if (Equals(value, _config)) return;
					_config = value;
					OnPropertyChanged();
				}
			}

			public SinusDetectorState State
			{
				get => _state;
				set
				{
					if (Equals(value, _state)) return;
					_state = value;
					OnPropertyChanged();
				}
			}

			#endregion
		}
	}
}

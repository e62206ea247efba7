/*
 * Lists sinus generator configs for a browser dialog and maps its add, edit, copy, delete and
 * on/off commands onto an IController of SinusGeneratorConfig. Rows are the configs themselves,
 * with no state wrapper. DataChanged queues ReloadItems, which rebuilds Items sorted by Device and
 * Frequency and reselects a row by Name. _selectedItemId holds that name and is updated by the
 * SelectedItem setter and by the commands.
 */
namespace SinusGenerator.UI.ViewModels.Dialogs
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;
	using System.Windows.Input;
	using System.Windows.Threading;
	using CommonUtils.Annotations;
	using CommonUtils.Collections;
	using D23API.Crud;
	using Newtonsoft.Json;
	using SinusGenerator.Models;
	using WpfUtils.Notifiers;
	using WpfUtils.Windows.BaseViewModels.Dialogs;
	using Properties;
	using Utils;
	using Resources = Properties.Resources;

	/// <summary>
	/// Синус генерация.
	/// </summary>
	public class SinusGeneratorBrowserViewModel : BaseBrowserDialogViewModel
	{
		#region Fields

		private readonly IController<SinusGeneratorConfig> _controller;

		private SinusGeneratorConfig _selectedItem;
		/// <summary>
		/// Holds a Name, not an Id. Rows are matched by Name when reselecting, while DeleteClick
		/// addresses the controller by Id.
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
		public ResettableObservableCollection<SinusGeneratorConfig> Items { get; } = new ResettableObservableCollection<SinusGeneratorConfig>();

		public IReadOnlyCollection<string> PlaybackDevices { get; }

		/// <summary>
		/// Выбранный элемент
		/// </summary>
		public SinusGeneratorConfig SelectedItem
		{
			get => _selectedItem;
			set
			{
				_selectedItem = value;
				// A null selection keeps the previous name, so a reload that finds no match still
				// remembers which row to look for next time.
				if(_selectedItem!=null) _selectedItemId = _selectedItem.Name;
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
		public SinusGeneratorBrowserViewModel([NotNull] IController<SinusGeneratorConfig> controller, [NotNull] IReadOnlyCollection<string> playback_devices)
		{
			_controller     = controller     ?? throw new ArgumentNullException(nameof(controller));
			_controller.DataChanged += ControllerOnDataChanged;
			PlaybackDevices = playback_devices ?? throw new ArgumentNullException(nameof(playback_devices));
			WindowTitle               = Resources.SinusGenerator;
			AddClickCommand           = new RelayCommand(AddClick);
			EditClickCommand          = new RelayCommand(EditClick, o => SelectedItem != null);
			CopyClickCommand          = new RelayCommand(CopyClick, o => SelectedItem != null);
			DeleteClickCommand        = new RelayCommand(DeleteClick, o => SelectedItem != null);
			SwitchEnabledClickCommand = new RelayCommand(SwitchEnabledClick);
			ReloadItems();
		}

		private void SwitchEnabledClick(object obj)
		{
			// Toggles, in place, the config passed as the command parameter rather than
			// SelectedItem. Recording its name makes the reload select it.
			if(!(obj is SinusGeneratorConfig sg_control)) return;
			sg_control.Enabled = !sg_control.Enabled;
			try
			{
				_selectedItemId = sg_control.Name;
				_controller.Update(sg_control);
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
			// Dispatcher.CurrentDispatcher is looked up when the event is handled, so ReloadItems
			// is queued on the dispatcher of the thread that raises DataChanged.
			Dispatcher.CurrentDispatcher.BeginInvoke((Action)ReloadItems);
		}

		#endregion
		#region Commands

		private void AddClick()
		{
			SinusGeneratorConfig           t   = new SinusGeneratorConfig();
			// The defaults are given to the editor's properties, not to t. t.Name is read only
			// after the dialog returns true.
			SinusGeneratorEditorViewModel vm = new SinusGeneratorEditorViewModel(t, this, EditorMode.New);
			vm.Name      = "Sinus";
			vm.Frequency = 1000;
			vm.Enabled   = true;
			// Null if there are no playback devices.
			vm.Device    = PlaybackDevices.FirstOrDefault();
			IntPtr                    wih = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;
			if (SinusGeneratorDialogManager.ShowDialog(vm, wih) != true)
			{
				return;
			}
			try
			{
				_selectedItemId = t.Name;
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
			// The editor receives the listed instance itself; unlike CopyClick, no JSON copy is
			// made.
			SinusGeneratorConfig           t   = SelectedItem;
			SinusGeneratorEditorViewModel vm = new SinusGeneratorEditorViewModel(t, this, EditorMode.Edit);
			IntPtr                    wih = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;
			if (SinusGeneratorDialogManager.ShowDialog(vm, wih) != true)
			{
				return;
			}
			try
			{
				// Read after the dialog, so a renamed row is reselected under its new name.
				_selectedItemId = t.Name;
				_controller.Update(t);
			}
			catch (Exception ex)
			{
				MessageBox.Show($"Controller error: {ex}", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
			}
		}

		private void CopyClick(object obj)
		{
			if (SelectedItem == null)
			{
				return;
			}
			// The JSON round trip makes an independent copy. "Sinus" becomes "Sinus_new", and the
			// copy starts disabled.
			SinusGeneratorConfig t = JsonConvert.DeserializeObject<SinusGeneratorConfig>(JsonConvert.SerializeObject(SelectedItem));
			t.Name = t.Name + "_new";
			t.Enabled = false;
			SinusGeneratorEditorViewModel vm = new SinusGeneratorEditorViewModel(t, this, EditorMode.Copy);
			IntPtr                    wih = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;
			if (SinusGeneratorDialogManager.ShowDialog(vm, wih) != true)
			{
				return;
			}
			try
			{
				_selectedItemId = t.Name;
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
			// Nothing is deleted unless the user answers Yes.
			var res = MessageBox.Show(Properties.Resources.DeleteItemQuestion, Properties.Resources.Warning,MessageBoxButton.YesNo, MessageBoxImage.Question);
			if(res!=MessageBoxResult.Yes) return;
			try
			{
				// Cleared so the reload after the deletion selects the first remaining row.
				_selectedItemId = null;
				_controller.Delete(SelectedItem.Id);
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
			IEnumerable<SinusGeneratorConfig> read_result = _controller.Read();
			if (read_result != null)
			{
				// Sorted by Device descending, then by Frequency ascending, so rows of the same
				// device sit together in rising frequency.
				read_result
					.OrderByDescending(x=>x.Device)
					.ThenBy(x=>x.Frequency)
					.ToList().ForEach(Items.Add);
			}
			// A null name selects the first row. A name with no match leaves nothing selected, but
			// the setter keeps that name.
			SelectedItem = _selectedItemId == null? Items.FirstOrDefault() : Items.FirstOrDefault(x => x.Name == _selectedItemId);
		}

		#endregion
	}
}

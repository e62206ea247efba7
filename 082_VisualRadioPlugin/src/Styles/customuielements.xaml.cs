/*
 * Code-behind for a resource dictionary holding combo box handlers. SelectableObject pairs any
 * item with an IsSelected flag for such lists.
 */
using System.Windows.Controls;

namespace VisualRadioPlugin.Styles
{
	public class SelectableObject<T>
	{
		public bool IsSelected { get; set; }
		public T ObjectData { get; set; }

		public SelectableObject(T objectData)
		{
			this.ObjectData = objectData;
		}

		public SelectableObject(T objectData, bool isSelected)
		{
			this.IsSelected = isSelected;
			this.ObjectData = objectData;
		}
	}



	public partial class CustomUiElements : System.Windows.ResourceDictionary
	{
		/// <summary>
		/// The sender is cast to ComboBox, so attaching this handler to any other control throws
		/// InvalidCastException.
		/// </summary>
		private void OnCbObjectCheckBoxChecked(object sender, System.Windows.RoutedEventArgs e)
		{
			var cb = (ComboBox) sender;

			cb.Text = "123 321 234";
		}


		/// <summary>
		/// Setting SelectedItem to null after every change keeps the combo box without a selected
		/// item.
		/// </summary>
		private void OnCbObjectsSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			var cb = (ComboBox) sender;
			cb.SelectedItem = null;
		}
	}
}

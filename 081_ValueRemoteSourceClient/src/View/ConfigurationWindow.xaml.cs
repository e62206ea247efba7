using System;
using System.Windows;
using Solrovan.Practices.Prism.Extender.View;

namespace ValueRemoteSource.Client.View
{
	/// <summary>
	/// Main window of the settings dialog: the data source tree (ConfigurationViewModel); the selected tree item is the view model's SelectedItem.
	/// </summary>
	public partial class ConfigurationWindow : IDialogWindow
	{
		public ConfigurationWindow()
		{
			InitializeComponent();
		}

		public void ShowDialog(object owner)
		{
			Owner = owner as Window;
			ShowDialog();
		}

		private void Tree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
		{
			var viewModel = DataContext as ViewModel.ConfigurationViewModel;
			if (viewModel != null)
				viewModel.SelectedItem = e.NewValue as Model.SharpTreeNodeAdapter;
		}

		void IDialogWindow.Show()
		{
			Show();
		}

		event EventHandler IDialogWindow.Closed
		{
			add { Closed += value; }
			remove { Closed -= value; }
		}

		void IDialogWindow.Close()
		{
			Close();
		}

		object IView.DataContext
		{
			get { return DataContext; }
			set { DataContext = value; }
		}
	}
}

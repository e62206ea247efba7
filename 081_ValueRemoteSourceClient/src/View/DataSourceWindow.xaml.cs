using System;
using System.Windows;
using Solrovan.Practices.Prism.Extender.View;

namespace ValueRemoteSource.Client.View
{
	/// <summary>
	/// Data source window of the settings dialog: a data source node's fields (DataSourcePropertyDialog).
	/// </summary>
	public partial class DataSourceWindow : IDialogWindow
	{
		public DataSourceWindow()
		{
			InitializeComponent();
		}

		public void ShowDialog(object owner)
		{
			Owner = owner as Window;
			ShowDialog();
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

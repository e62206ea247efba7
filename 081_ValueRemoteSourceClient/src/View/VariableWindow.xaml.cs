using System;
using System.Windows;
using Solrovan.Practices.Prism.Extender.View;

namespace ValueRemoteSource.Client.View
{
	/// <summary>
	/// Variable window of the settings dialog: its name and last value (VariablePropertyDialog).
	/// </summary>
	public partial class VariableWindow : IDialogWindow
	{
		public VariableWindow()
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

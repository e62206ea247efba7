/*
 * Window code-behind for the single-image dialog that maps the IDialogWindow members onto WPF
 * Window members and, when the window closes, asks its view model to store the window's position
 * and size.
 */
using System;
using System.Windows;
using Solrovan.Practices.Prism.Extender.View;
using ImagePane.Plugin.ViewModel;

namespace ImagePane.Plugin.View
{
   /// <summary>
   /// Interaction logic for CurrentImageDialog.xaml
   /// </summary>
   public partial class CurrentImageDialog : IDialogWindow
   {
      public CurrentImageDialog()
      {
         InitializeComponent();
      }

      /// <summary>
      /// Centers over the owner when one is a Window, then calls Show, so the call returns without
      /// waiting for the dialog to close.
      /// </summary>
      public void ShowDialog(object owner)
      {
         Owner = owner as Window;
         WindowStartupLocation = WindowStartupLocation.CenterOwner;
         Show();
      }

      private void Window_Closed(object sender, EventArgs e)
      {
         // Without a CurrentImageDialogViewModel as DataContext, nothing is saved.
         var viewModel = DataContext as CurrentImageDialogViewModel;
         if (viewModel != null)
         {
            viewModel.SavePositionAndSize();
         }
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

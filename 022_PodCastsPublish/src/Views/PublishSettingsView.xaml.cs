/*
 * Code-behind for the publish settings view; it passes a null Uri to the base view and loads its
 * XAML.
 */
using PodCasts.Publish.ViewModels;
using System;
using System.Windows.Controls;

namespace PodCasts.Publish.Views
{
	public partial class PublishSettingsView : WpfUtils.Windows.BaseViews.BaseView
	{
		public PublishSettingsView() : base((Uri)null)
		{
			InitializeComponent();
		}
	}
}

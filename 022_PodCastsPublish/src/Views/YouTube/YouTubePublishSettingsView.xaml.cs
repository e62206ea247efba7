/*
 * Code-behind for the YouTube publish settings control; it only loads its XAML layout.
 */
using PodCasts.Publish.ViewModels.YouTube;
using System.Windows.Controls;

namespace PodCasts.Publish.Views.YouTube
{
	public partial class YouTubePublishSettingsView : UserControl
	{
		public YouTubePublishSettingsView()
		{
			InitializeComponent();
		}
	}
}

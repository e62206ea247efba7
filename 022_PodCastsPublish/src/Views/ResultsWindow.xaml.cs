/*
 * Code-behind for the results window; it only loads its XAML content.
 */
using System.Windows;

namespace PodCasts.Publish.Views
{
	public partial class ResultsWindow : Window
	{
		public ResultsWindow()
		{
			InitializeComponent();
		}
	}
}

/*
 * Exposes the publish results for a results window, and an OK command that closes the dialog by
 * setting DialogResult to true; the command parameter must be that Window.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using WpfUtils.Notifiers;

namespace PodCasts.Publish.ViewModels
{
  public class ResultsWindowViewModel
  {
    public List<PublishResult> Results { get; }

    public ICommand OkCommand { get; }

    public ResultsWindowViewModel(List<PublishResult> results)
    {
      Results = results;
      OkCommand = new RelayCommand(window => Ok((Window) window));
    }

    private static void Ok(Window window)
    {
      window.DialogResult = true;
    }
  }
}

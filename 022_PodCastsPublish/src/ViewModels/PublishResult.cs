/*
 * Holds the outcome of publishing to one hosting type, either the resulting URL or the exception
 * raised. Each setter notifies only when the value actually changes, and a command starts a
 * process for the URL.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;
using CommonUtils;
using PodCasts.Infrastructure.Domain;
using WpfUtils.Notifiers;

namespace PodCasts.Publish.ViewModels
{
  public class PublishResult : BaseNotifier
  {
    private string _url;
    private Exception _exception;

    public ICommand HyperlinkCommand { get; }

    public HostingType HostingType { get; set; }
    public string Url
    {
      get { return _url; }
      set
      {
        if (value == _url) return;
        _url = value;
        OnPropertyChanged();
      }
    }

    public Exception Exception
    {
      get { return _exception; }
      set
      {
        // Exception does not override Equals, so this is a reference check and reassigning the
        // same instance raises no notification.
        if (Equals(value, _exception)) return;
        _exception = value;
        OnPropertyChanged();
      }
    }

    public PublishResult()
    {
      HyperlinkCommand = new RelayCommand(HyperlinkExecute);
    }

    private void HyperlinkExecute()
    {
      Process.Start(new ProcessStartInfo(Url));
    }
  }
}

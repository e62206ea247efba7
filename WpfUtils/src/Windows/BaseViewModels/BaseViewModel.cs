using System;
using CommonUtils;

namespace WpfUtils.Windows.BaseViewModels
{
    /// <summary>
    /// View model of a view that is no window: change notification, and disposal, which a view
    /// model overrides in either form (Dispose() or Dispose(bool)).
    /// </summary>
    public abstract class BaseViewModel : BaseNotifier, IDisposable
    {
        public virtual void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}

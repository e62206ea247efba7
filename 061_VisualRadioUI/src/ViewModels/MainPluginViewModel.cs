using System;
using WpfUtils.Windows.BaseViewModels;

namespace VisualRadio.UI.ViewModels
{
    /// <summary>MainPluginViewModel class.</summary>
    public class MainPluginViewModel : BaseViewModel
    {
        /// <summary>ViewModel property.</summary>
        public IDisposable ViewModel { get; }

        /// <summary>Initializes a new instance of the MainPluginViewModel class.</summary>
        /// <param name="view_model">The view_model.</param>
        public MainPluginViewModel(IDisposable view_model)
        {
            // The wrapped view model is owned by this instance and is disposed together with it.
            ViewModel = view_model;
        }

        #region Overrides of ModelViewBase

        /// <summary>Dispose method.</summary>
        public override void Dispose()
        {
            // Disposing the plugin view model disposes the wrapped one, so it must not be disposed
            // separately.
            ViewModel.Dispose();
        }

        #endregion
    }
}

/*
 * Holds an inner view model as an IDisposable and disposes it together with this one, but only on
 * the explicit disposing path, never during finalization.
 */
using System;
using WpfUtils.Windows.BaseViewModels;

namespace VisualRadioSynergyPlugin.UI.ViewModels
{

    /// <summary>
    /// The Main plugin view model
    /// </summary>
    public class MainPluginViewModel : BaseViewModel
    {
        public IDisposable ViewModel { get; }

        public MainPluginViewModel(IDisposable view_model)
        {
            ViewModel = view_model;
        }

        protected override void Dispose(bool disposing)
        {
            if (!disposing)
            {
                return;
            }

            ViewModel.Dispose();
        }
    }
}

/*
 * Provides a WPF plugin that, when constructed, merges a shared flat style dictionary into the
 * application's resources and supplies factories for its main view and its view model, which wraps
 * a vMix control view model built from the plugin site.
 */
using D3API.Common.Plugin.SpecificPlugins;
using Solrovan.Plugins;
using DJinUtils;
using System;
using System.Windows;
using System.Windows.Controls;
using VisualRadio.UI.ViewModels;
using VisualRadio.UI.ViewModels.VMix;
using VisualRadio.UI.Views;

namespace VisualRadioPlugin
{
    [DependsFrom(typeof(VmixSynergyBasePlugin))]
    public class VisualRadioVMixWpfPlugin : BaseWpfPlugin
    {
        const string COMPONENT_ID = "VisualRadioVMixWpfPlugin";
        const string COMPONENT_TITLE = "VisualRadioVMixWpfPlugin";

        public VisualRadioVMixWpfPlugin()
            : base(COMPONENT_ID, COMPONENT_TITLE)
        {
            ResourceDictionary resDic = new ResourceDictionary() { Source = new Uri("pack://application:,,,/WpfUtils;component/Styles/MainFlatStyleDictionary.xaml", UriKind.Absolute) };
            // Merged application-wide, so these styles reach every window, not just this plugin's
            // view.
            Application.Current.Resources.MergedDictionaries.Add(resDic);
            ViewFactory = () => new MainPluginView();
            // The site passed in is handed to the vMix control view model.
            ViewModelFactory = (environment) => new MainPluginViewModel(
                new VMixControlViewModel(environment));
        }

        /// <summary>
        /// Get-only properties, so they can only be set in the constructor.
        /// </summary>
        protected override Func<UserControl> ViewFactory { get; }
        protected override Func<IPluginSite, IDisposable> ViewModelFactory { get; }
    }
}

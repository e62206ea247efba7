/*
 * Registers a WPF plugin that hands its base class a view factory and a view-model factory, and
 * merges a shared style dictionary into the application's resources in the constructor, before
 * either factory can run.
 */
using D3API.Common.Plugin.SpecificPlugins;
using Solrovan.Plugins;
using DJinUtils;
using System;
using System.Windows;
using System.Windows.Controls;
using VisualRadioSynergyPlugin.UI.Views;
using VisualRadioSynergyPlugin.UI.ViewModels;
using VisualRadioSynergyPlugin.UI.ViewModels.VMix;

namespace VisualRadioSynergyPlugin
{
    [DependsFrom(typeof(VmixSynergyBasePlugin))]
    public class VisualRadioVMixWpfPlugin : BaseWpfPlugin
    {
        private const string COMPONENT_ID = "VisualRadioVMixWpfPlugin";
        private const string COMPONENT_TITLE = "VisualRadioVMixWpfPlugin";

        protected override Func<UserControl> ViewFactory { get; }
        protected override Func<IPluginSite, IDisposable> ViewModelFactory { get; }

        public VisualRadioVMixWpfPlugin() : base(COMPONENT_ID, COMPONENT_TITLE)
        {
            var WpfUtilsResourceDictionary = new ResourceDictionary() { Source = new Uri("pack://application:,,,/WpfUtils;component/Styles/MainFlatStyleDictionary.xaml", UriKind.Absolute) };
            // Merged at application level, the flat styles resolve for MainPluginView wherever the
            // application hosts it.
            Application.Current.Resources.MergedDictionaries.Add(WpfUtilsResourceDictionary);

            ViewFactory = () => new MainPluginView();
            // The plugin site passed in by the base class goes to the vMix control view model,
            // which the main view model wraps.
            ViewModelFactory = environment => new MainPluginViewModel(new VMixControlViewModel(environment));
        }
    }
}

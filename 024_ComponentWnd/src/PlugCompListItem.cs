/*
 * Wraps a plugin component as a bindable list row, passing most properties straight through to it.
 * Setting Enabled writes to the component, then raises change notices for Enabled and Status and
 * re-queries both commands so that bound buttons update. Commands are created on first access and
 * cached. IsBrowsable decides whether the view model lists the row without the Ctrl+Shift
 * override.
 */
using System.Diagnostics;
using Solrovan.Plugins;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;

namespace ComponentWnd
{
    public class PlugCompListItem : NotificationObject, IPlugComponentItem
    {
        private IPlugComponent Component;
        private bool _modifiable;
        private DelegateCommand _cmdEnable;
        private DelegateCommand _cmdDisable;
        private DelegateCommand _urlCommand;

        public PlugCompListItem( IPlugComponent src , bool modifiable )
        {
            this.Component = src;
            _modifiable = modifiable;
        }

        public bool Enabled
        {
            get { return Component.Enabled; }
            set
            {
                // Skipping equal values avoids redundant component writes and notifications.
                if ( Component.Enabled != value )
                {
                    Component.Enabled = value;
                    RaisePropertyChanged(( ) => Enabled);
                    RaisePropertyChanged(( ) => Status);
                    // The CanExecute tests of both commands read Status, so they must be
                    // re-evaluated after the component changes.
                    CmdEnable. RaiseCanExecuteChanged();
                    CmdDisable.RaiseCanExecuteChanged();
                }
            }
        }

        public bool Modifiable => _modifiable;
        public PlugStatus Status => Component.Status;
        public string StatusDescription => Component.StatusDescription;
        public string HelpURL => Component.HelpURL;
        public System.Drawing.Image DisplayImage => Component.DisplayImage;

        public DelegateCommand CmdEnable =>
            _cmdEnable ?? ( _cmdEnable = new DelegateCommand(
                                ( ) => { Enabled = true; } ,
                                ( ) => Status == PlugStatus.NotEnabled ) );

        /// <summary>
        /// Disable is available for any status other than NotEnabled, including NoLicence.
        /// </summary>
        public DelegateCommand CmdDisable =>
            _cmdDisable ?? ( _cmdDisable = new DelegateCommand(
                                 ( ) => { Enabled = false; } ,
                                 ( ) => Status != PlugStatus.NotEnabled ) );

        /// <summary>
        /// Executing hands HelpURL to Process.Start; the command stays disabled while HelpURL is
        /// null or empty.
        /// </summary>
        public DelegateCommand UrlCommand =>
            _urlCommand ?? ( _urlCommand = new DelegateCommand(
                                 ( ) => { Process.Start(new ProcessStartInfo(HelpURL)); } ,
                                 ( ) => false == string.IsNullOrEmpty(HelpURL) ) );

        public string Title => Component.Title;
        public string Description => Component.Description;
        public string Group => Component.Group;

        public System.Collections.Generic.IEnumerable<System.Type> DependsFrom => Component.DependsFrom;
        public BrowsableType Browsable => Component.Browsable;
        public bool IsBrowsable
        {
            get
            {
                switch ( Browsable )
                {
                case BrowsableType.Yes : return true;
                case BrowsableType.No : return false;
                // Any value other than Yes or No shows the component only when it has no
                // dependencies, so an empty DependsFrom gives true.
                default:
                    {
                        return false == System.Linq.Enumerable.Any(DependsFrom);
                    }
                }
            }
        }
        public string AssemblyLocation => Component.AssemblyLocation;
    }
}

/*
 * Extends the plugin component contract with enable, disable and help-link commands for list rows.
 */
using Solrovan.Plugins;
using Microsoft.Practices.Prism.Commands;

namespace ComponentWnd
{
    internal interface IPlugComponentItem : IPlugComponent
    {
        DelegateCommand CmdEnable  { get; }
        DelegateCommand CmdDisable { get; }
        DelegateCommand UrlCommand { get; }
    }
}

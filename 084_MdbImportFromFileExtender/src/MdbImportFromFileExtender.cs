/*
 * Plugs the import tool into the host application in two ways. As a menu action, Do opens
 * MdbImportWindow as a modal dialog. As an embeddable window, a WinForms host carrying
 * ImportControl is reparented under a native handle from the host. Both paths store a host window
 * handle in WindowsHelper.AppMainWindowIntPtr, which is later used to make the dialog owned.
 */
using Solrovan.Actions;
using Solrovan.Helpers;
using Solrovan.Plugins;
using MdbImportFromFileExtender.Model;
using MdbImportFromFileExtender.ViewModels;
using MdbImportFromFileExtender.Views;
using NetHelpers.Localized;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Interop;

namespace MdbImportFromFileExtender
{
    [Extender("MainMenu")]
    [LocalizedDisplayName("txt_MdbImportFromFileExtender", typeof(Properties.Resources))]
    [LocalizedDescription("txt_MdbImportFromFileExtender_descr", typeof(Properties.Resources))]
    [LocalizedHelpURI("url_Help", typeof(Properties.Resources))]
    public class MdbImportFromfileExtenderClass : IBasePlugin, IActionExtender, IWindowPlugin, IWindow
    {
        private readonly MdbImportFromFileExtenderAction _action = new MdbImportFromFileExtenderAction();
        private readonly WinFormHost _winFormHost = new WinFormHost();
        private IPluginSite PluginSite;

        [DllImport("user32.dll")]
        private static extern IntPtr SetParent(IntPtr child, IntPtr newParent);

        public void SetSite(IPluginSite site)
        {
            PluginSite = site;
        }

        public void Shutdown()
        {
            PluginSite = null;
        }

        public IEnumerable<IAction> GetActionsFor(object any_object)
        {
            // The action is offered only when the target's string form is exactly "Extenders".
            // Null or any other object gets an empty sequence.
            if (any_object != null && any_object.ToString() == "Extenders")
                return new MdbImportFromFileExtenderAction[] { _action };
            return Enumerable.Empty<IAction>();
        }

        bool IWindowPlugin.CanDestroyWindow()
        {
            return true;
        }

        bool IWindow.CreateChildWnd(object parent_window)
        {
            try
            {
                // CreateControl makes the WinForms handle exist so it can be passed to SetParent.
                _winFormHost.CreateControl();
                // The parent arrives as a boxed number. Zero leaves the control unparented and the
                // stored handle unchanged. A failed conversion or interop call makes the method
                // return false.
                int ptrWh = Convert.ToInt32(parent_window);
                if (ptrWh != 0)
                {
                    IntPtr parent = new IntPtr(ptrWh);
                    SetParent(_winFormHost.Handle, parent);

                    WindowsHelper.AppMainWindowIntPtr = parent;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        void IWindow.DestroyWindow()
        {
            // ImportVM stays null until the hosted ImportControl has raised Loaded, so destroying
            // the window before that saves nothing.
            if (_winFormHost.ImportVM != null)
            {
                _winFormHost.ImportVM.SaveLastPreset();
            }
        }

        void IWindow.SetWindowPosSize(int x, int y, int cx, int cy)
        {
            _winFormHost.Location = new System.Drawing.Point(x, y);
            _winFormHost.Size = new System.Drawing.Size(cx, cy);
        }

    }

    class MdbImportFromFileExtenderAction : IAction, IActionDescription
    {
        public IActionDescription Info => this;

        public bool CanDo(object target, object arguments)
        {
            return true;
        }

        public void Do(object target, object arguments)
        {
            try
            {
                var window = new MdbImportWindow();

                WindowsHelper.currentMdbImportWindow = window;
                // The active window of this thread is read just before the dialog opens, and it
                // overwrites any handle stored by CreateChildWnd.
                WindowsHelper.AppMainWindowIntPtr = WindowsHelper.GetActiveWindow();
                WindowsHelper.SetMainAppWindowAsOwnerFor(window);

                // ShowDialog blocks until the import window closes. Any exception from creating or
                // showing it is caught here with no message.
                window.ShowDialog();
            }
            catch
            {

            }
        }

        public string Title => Properties.Resources.txt_MdbImportFromFileExtender;

        public string Description => Properties.Resources.txt_MdbImportFromFileExtender_descr;

        public string UID => "MdbImportFromFile";
    }
}

/*
 * Provides a read-only property page that shows the audio check outcome and log for the element
 * being edited. The host creates the control and parents it with CreateChildWnd, then sizes it
 * through SetWindowPosSize. It calls ObjectToGui to fill the text box from Helper.GetResultText.
 * Nothing is written back, so the save and validate hooks just return true. DestroyWindow disposes
 * the control, and the site reference is kept only between SetSite and Shutdown.
 */
using System;
using System.Windows.Forms;

using Solrovan;
using Solrovan.Plugins;
using Solrovan.Unisex;
using Solrovan.ExtProperty;

using SchedulerMediaAnalyser.Plugin.Properties;

using D3API.Common;

namespace SchedulerMediaAnalyser.Plugin
{
    [Extender("ElemProperties")]
    [DependsFrom(typeof(SchedulerMediaAnalyser))]
    public partial class ElemAnalizerResultTab : UserControl, IPropertyWnd
    {        
        private IPluginSite Site = null;

        public ElemAnalizerResultTab()
        {
            InitializeComponent();
        }

        public string PageId
        {
            get { return Resources.AudioQualityControlResult; }
        }

        public string PageName
        {
            get { return Resources.AudioQualityPage; }
        }

        public bool GuiToObject(object object_to_edit)
        {
            return true;
        }

        public void ObjectToGui(object object_to_edit)
        {
            // With no element selected, the page is blanked rather than keeping the previous
            // element's text.
            if (object_to_edit == null)
            {
                logText.Text = string.Empty;
                return;
            }

            Helper helper = new Helper((IMediaElem)object_to_edit);
            logText.Text = helper.GetResultText();
        }

        public bool ValidateObject(object object_to_edit)
        {
            return true;
        }

        public bool CreateChildWnd(object parent_window)
        {
            bool attached = true;
            try
            {
                CreateControl();
                WindowRelator.SetParent( this, parent_window );
            }
            catch (Exception exc)
            {
                // A failure to create or parent the window is logged and reported as false instead
                // of reaching the host as an exception.
                attached = false;
                DigiException.AssertAndLog("Can not set parrent to child window", exc);
            }
            return attached;
        }

        public void SetWindowPosSize(int x, int y, int cx, int cy)
        {
            this.Location = new System.Drawing.Point(x, y);
            this.Size = new System.Drawing.Size(cx, cy);
            Invalidate(true);
        }

        public void DestroyWindow()
        {
            Dispose();
        }

        public void SetSite(IPluginSite environment)
        {
            Site = environment;
        }

        public void Shutdown()
        {
            Site = null;
        }
    }
}

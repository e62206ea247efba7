using GalroTor.XMLRemoting;
using System.Windows.Forms;
using System.Xml.Linq;

namespace GalroTor
{
    public partial class frmProcessing : Form
    {
        XmlRemotingHost _clientHost;
        string _wait_rec_command;
        XElement _result;

        public frmProcessing(XmlRemotingHost clientHost, string wait_rec_command)
        {
            InitializeComponent();
            _wait_rec_command = wait_rec_command;
            _clientHost = clientHost;

            // Subscribed after the handler in Func, so its remove = true is the value the exchange
            // thread acts on while the form is open.
            _clientHost.EventReceived += new XmlRemotingHost.HostEventHandler(clientHost_EventReceived);
        }

        /// <summary>
        /// Runs on the exchange thread, so Invoke moves the close onto the UI thread.
        /// </summary>
        void clientHost_EventReceived(XElement xmlevent, out bool remove)
        {
            remove = true;
            if (remove == true)
            {
                _result = xmlevent;

                if (this.InvokeRequired)
                    this.Invoke(new MethodInvoker(() => { DialogResult = System.Windows.Forms.DialogResult.OK; Close(); }));
                else
                {
                    DialogResult = System.Windows.Forms.DialogResult.OK;
                    Close();
                }
            }
        }

        public XElement Result
        {
            get { return _result; }
        }

        /// <summary>
        /// A new delegate instance still unsubscribes, because delegates compare equal by target
        /// and method.
        /// </summary>
        private void frmProcessing_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (_clientHost != null)
                _clientHost.EventReceived -= new XmlRemotingHost.HostEventHandler(clientHost_EventReceived);
        }
    }
}

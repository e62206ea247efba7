/*
 * Wraps MdbHistoryViewer in a modal dialog whose title is the viewer's PageName. Each load method
 * first points the viewer at the caller's connection and then runs the matching query, returning
 * the viewer's result. The connection is neither opened nor closed here, and the copy button
 * forwards to the viewer.
 */
using Solrovan.Plugins.Properties;
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Solrovan.Plugins
{
    public partial class MdbHistoryForm : Form
    {
        public MdbHistoryForm()
        {
            InitializeComponent();
            this.Text = mdbHistoryViewer.PageName;
        }

        public bool LoadHistoryByInsertedPH(int PH_ID, SqlConnection connection)
        {
            mdbHistoryViewer.Connection = connection;
            return mdbHistoryViewer.LoadHistoryByInsertedPH(PH_ID);
        }

        public bool LoadHistoryByDeletedPH(int PH_ID, SqlConnection connection)
        {
            mdbHistoryViewer.Connection = connection;
            return mdbHistoryViewer.LoadHistoryByDeletedPH(PH_ID); 
        }

        private void btnCopyToClipboard_Click(object sender, EventArgs e)
        {
            mdbHistoryViewer.CopySelectedToClipboard();
        }
    }
}

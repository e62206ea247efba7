/*
 * Dialog that collects the import settings, runs one import at a time and shows its progress. The
 * genre attribute list is reloaded from the database whenever the media type changes. The Import
 * button starts an ImportFromSynadyn worker and acts as an abort button while it runs. The worker
 * reports back through Progressing, which moves onto the UI thread and restores the form when
 * finished. The import field stays set from Start until that finished report is handled, and
 * closing the form during a run asks before aborting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ImportFromSynadyn.Properties;

namespace ImportFromSynadyn
{
    public partial class ImportFromSynadynForm : Form
    {
        private ImportFromSynadyn import = null;

        public ImportFromSynadynForm()
        {
            InitializeComponent();

            // Distinct removes enum names sharing one value, and only the five types in the switch
            // are offered; UNDEFINED and any other value fall through.
            List<KeyValuePair<Solrovan.MediaType, string>> types = new List<KeyValuePair<Solrovan.MediaType, string>>();
            // ignore undefined
            foreach (Solrovan.MediaType val in Solrovan.MediaType.GetValues(typeof(Solrovan.MediaType)).Cast<Solrovan.MediaType>().Distinct())
            {
                switch (val)
                {
                    case Solrovan.MediaType.COMMERCIALS:
                        types.Add(new KeyValuePair<Solrovan.MediaType, string>(val, Resources.txt_Commercials));
                        break;

                    case Solrovan.MediaType.JINGLES:
                        types.Add(new KeyValuePair<Solrovan.MediaType, string>(val, Resources.txt_Jingles));
                        break;

                    case Solrovan.MediaType.MUSIC:
                        types.Add(new KeyValuePair<Solrovan.MediaType, string>(val, Resources.txt_Music));
                        break;

                    case Solrovan.MediaType.BROADCASTS:
                        types.Add(new KeyValuePair<Solrovan.MediaType, string>(val, Resources.txt_Broadcasts));
                        break;

                    case Solrovan.MediaType.NEWS:
                        types.Add(new KeyValuePair<Solrovan.MediaType, string>(val, Resources.txt_News));
                        break;
                }
            }

            // Binding the list selects its first entry, which raises SelectedIndexChanged and
            // loads the genre attributes for that type.
            cmbMdbType.DataSource = types;
        }

        private void btnDirectory_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fb = new FolderBrowserDialog();
            fb.ShowNewFolderButton = true;
            try
            {
                // GetFullPath throws on malformed text; the empty catch just leaves the dialog at
                // its default folder.
                fb.SelectedPath = Path.GetFullPath(string.IsNullOrEmpty(txtDirectory.Text) ? AppDomain.CurrentDomain.BaseDirectory : txtDirectory.Text);
            }
            catch { }
            if (fb.ShowDialog() == DialogResult.Cancel)
                return;

            txtDirectory.Text = fb.SelectedPath;
        }

        private bool IsValid()
        {
            if (string.IsNullOrEmpty(txtDirectory.Text) || !Directory.Exists(txtDirectory.Text.Trim()))
            {
                MessageBox.Show(Resources.msg_PathToNotExists, Resources.txt_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Called from the worker thread; BeginInvoke runs the update on the UI thread. The final
        /// report (0, 0, finished) re-enables the inputs and clears import so the next click starts
        /// a new run.
        /// </summary>
        private void Progressing(double progress, double max, bool finished)
        {
            progressBar.BeginInvoke(new Action(() =>
            {
                progressBar.Maximum = (int)max;
                progressBar.Value = (int)progress;
                if (finished)
                {
                    btnImport.Text = Resources.txt_Import;
                    tlpData.Enabled = true;
                    import = null;
                }
                return;
            }));
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            if (!IsValid())
                return;

            // A running import turns this click into an abort, which blocks until the worker ends;
            // the form is restored by the final progress report.
            if (import != null) // aborting
            {
                btnImport.Text = Resources.txt_Import;
                import.Abort();
                return;
            }

            // The genre id passed on is -1 when the empty first entry, or nothing, is selected.
            btnImport.Text = Resources.txt_Abort;
            progressBar.Value = 0;
            tlpData.Enabled = false;
            // starting
            import = new ImportFromSynadyn()
            {
                WithoutDig = chkWithoutDIG.Checked,
                PathFrom = txtDirectory.Text,
                MdbType = (Solrovan.MediaType)cmbMdbType.SelectedValue,
                CategoryName = txtCategory.Text,
                GenreAttributeID = cmbGenreAttribute.SelectedValue is int ? (int)cmbGenreAttribute.SelectedValue : -1
            };
            import.Start(Progressing);
        }

        private void ImportFromSynadynForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (import == null)
                return;

            // running so aborting with ask
            if (MessageBox.Show(Resources.msg_DoProcessing, Resources.txt_Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                // Answering Yes aborts and waits for the worker before the form closes; No cancels
                // the close.
                if (import != null)
                    import.Abort();
            }
            else
                e.Cancel = true;
        }

        private void btnSelectCategory_Click(object sender, EventArgs e)
        {
            Solrovan.MediaType current_type = (Solrovan.MediaType)cmbMdbType.SelectedValue;
            string[] categories = null;
            // The host's category browser may also change the media type. When it fails or returns
            // no category nothing changes; otherwise the type is synced and the first category is
            // used.
            if (!Solrovan.Sys.MdbEngine.BrowseForDbCategories(Handle.ToInt32(), (Solrovan.MediaType)cmbMdbType.SelectedValue, ref current_type, ref categories) || categories == null || categories.Length == 0)
                return;

            cmbMdbType.SelectedValue = current_type;

            txtCategory.Text = categories.First();
        }

        private void cmbMdbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            cmbGenreAttribute.DataSource = null;
            string connection = Solrovan.Sys.MdbEngine.GetDbConnectionString(Solrovan.Sys.DB_STR_TYPE.ODBC);
            System.Data.Odbc.OdbcConnection dbConnection = null;
            // Any failure while connecting or reading is swallowed, leaving the genre list empty;
            // the connection is disposed in finally.
            try
            {
                dbConnection = new System.Data.Odbc.OdbcConnection(connection);
                if (dbConnection == null)
                    return;

                dbConnection.Open();

                // creating the command object for select
                string selectSql = "SELECT id, name FROM attribs WHERE type = ?";
                using (System.Data.Odbc.OdbcCommand selectCmd = dbConnection.CreateCommand())
                {
                    // ODBC binds ? placeholders by position, so the parameter name plays no part
                    // in matching.
                    selectCmd.CommandText = selectSql;
                    // creating the parameters
                    selectCmd.Parameters.AddWithValue("@Type", (int)cmbMdbType.SelectedValue);
                    List<KeyValuePair<int, string>> attribs = new List<KeyValuePair<int, string>>();
                    // The first entry (-1, empty) means no genre and maps to GenreAttributeID -1.
                    attribs.Add(new KeyValuePair<int, string>(-1, string.Empty));
                    // execute the command
                    
                    var rdr = selectCmd.ExecuteReader();
                    while (rdr.Read())
                    {
                        int id = (int)rdr[0];
                        string name = rdr[1].ToString();

                        attribs.Add(new KeyValuePair<int, string>(id, name));
                    }
                    cmbGenreAttribute.ValueMember = "Key";
                    cmbGenreAttribute.DisplayMember = "Value";
                    cmbGenreAttribute.DataSource = attribs;
                }
                
            }
            catch { }
            finally
            {
                if (dbConnection != null)
                    dbConnection.Dispose();
            }
        }
    }
}

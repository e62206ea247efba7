/*
 * Modal dialog for creating or editing one BaseParameter. The first constructor starts from a
 * default parameter, and the second works on the given object itself rather than a copy. In both
 * cases RetParameter is written only by CheckValues when Save passes validation, so Cancel leaves
 * it untouched. Name and path are checked against the parameters of the ParametersSource handed
 * in, and invalid boxes are tinted pink. The caller reads RetParameter after ShowDialog returns
 * OK.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Solrovan.ManagedPlugins.Components.ParametersParser
{
    internal class BaseParameterSettingsForm : Form
    {
        public BaseParameter RetParameter { get; private set; }

        private string PluginUID;
        private ParametersSource Source;

        private IContainer components;
        private TextBox NameTb;
        private Label label1;
        private Label label3;
        private ComboBox ValueTypeCb;
        private TextBox PathTb;
        private Label label4;
        private Button SaveBtn;
        private Button CancelBtn;

        public BaseParameterSettingsForm(ParametersSource source, string pluginUid)
        {
            this.PluginUID = pluginUid;

            this.Source = source;
            this.InitializeComponent();
            this.RetParameter = new BaseParameter();
            this.LoadForm();
        }

        public BaseParameterSettingsForm(BaseParameter oldParameter, ParametersSource source, string pluginUid)
        {
            this.PluginUID = pluginUid;
            
            this.Source = source;
            this.RetParameter = oldParameter;

            this.InitializeComponent();
            this.LoadForm();
            // SetValues must follow LoadForm because it selects a combo item by its name, which
            // needs the items filled first. Setting the text boxes fires the TextChanged checks,
            // which pass for the unchanged name and path unless one of them is empty.
            this.SetValues();
        }

        private void LoadForm()
        {
            foreach (string val in Enum.GetNames(typeof(MPluginsCommon.ValContValueType))) {
                this.ValueTypeCb.Items.Add(val);
            }

            // Starts on String, the same type SetDefaultSettings gives a new parameter.
            this.ValueTypeCb.SelectedIndex = this.ValueTypeCb.Items.IndexOf(MPluginsCommon.ValContValueType.String.ToString());
        }

        private void SetValues()
        {
            this.NameTb.Text = this.RetParameter.Name;
            this.PathTb.Text = this.RetParameter.Path;
            this.ValueTypeCb.SelectedIndex = this.ValueTypeCb.Items.IndexOf(this.RetParameter.ValueType.ToString());
        }

        private bool CheckValues()
        {
            try {
                MPluginsCommon.ValContValueType type = MPluginsCommon.ValContValueType.String;
                // If nothing is selected, SelectedItem is null and ToString throws, ending in the
                // catch with the error message.
                type = (MPluginsCommon.ValContValueType)Enum.Parse(typeof(MPluginsCommon.ValContValueType), this.ValueTypeCb.SelectedItem.ToString());

                // The non-short-circuit & runs both checks, so both boxes get their color even
                // when the name already fails.
                if (this.CheckName() & this.CheckPath()) {
                    this.RetParameter.Name = this.NameTb.Text;
                    this.RetParameter.Path = this.PathTb.Text;
                    this.RetParameter.ValueType = type;

                    return true;
                }
            }
            catch (Exception ex) {
                MPluginsCommon.Error(this.PluginUID, "Parameter settings form.", ex);
            }
            MessageBox.Show("Ошибка проверки параметров.");
            return false;
        }

        private bool CheckName()
        {
            // A name passes if it is not empty and either equals the parameter's current name or
            // matches no name in Source.AllParameters. For example, editing a parameter named
            // Artist and leaving it as Artist passes, even though Artist exists in the source,
            // while typing another existing name fails. For a new parameter the current name is
            // empty, so only uniqueness counts.
            bool res = (!string.IsNullOrEmpty(this.NameTb.Text)) && ((this.NameTb.Text == this.RetParameter.Name) ||
                (!this.Source.AllParameters.Exists(x => (x.Name == this.NameTb.Text))));
            if (res) {
                this.NameTb.BackColor = System.Drawing.SystemColors.Window;
                return res;
            }

            this.NameTb.BackColor = System.Drawing.Color.LightPink;
            return res;
        }

        private bool CheckPath()
        {
            // Same rule as CheckName, applied to Path.
            bool res = (!string.IsNullOrEmpty(this.PathTb.Text)) && ((this.PathTb.Text == this.RetParameter.Path) ||
                (!this.Source.AllParameters.Exists(x => (x.Path == this.PathTb.Text))));
            if (res) {
                this.PathTb.BackColor = System.Drawing.SystemColors.Window;
                return res;
            }

            this.PathTb.BackColor = System.Drawing.Color.LightPink;
            return res;
        }

        #region Events

        private void CancelBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void SaveBtn_Click(object sender, EventArgs e)
        {
            if (this.CheckValues()) {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void NameTb_TextChanged(object sender, EventArgs e)
        {
            try {
                // Runs on every text change, so the message box appears whenever an edit leaves
                // the name empty or duplicated, not only on Save.
                if (this.CheckName()) {
                    return;
                }
            }
            catch (Exception ex) {
                MPluginsCommon.Error(this.PluginUID, "Parameter settings form.", ex);
            }
            MessageBox.Show("Ошибка проверки параметров.");
        }

        private void PathTb_TextChanged(object sender, EventArgs e)
        {
            try {
                if (this.CheckPath()) {
                    return;
                }
            }
            catch (Exception ex) {
                MPluginsCommon.Error(this.PluginUID, "Parameter settings form.", ex);
            }
            MessageBox.Show("Ошибка проверки параметров.");
        }
                
        #endregion Events

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.NameTb = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.ValueTypeCb = new System.Windows.Forms.ComboBox();
            this.PathTb = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.SaveBtn = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // NameTb
            // 
            this.NameTb.Location = new System.Drawing.Point(12, 27);
            this.NameTb.Name = "NameTb";
            this.NameTb.Size = new System.Drawing.Size(260, 20);
            this.NameTb.TabIndex = 0;
            this.NameTb.TextChanged += new System.EventHandler(this.NameTb_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Name";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 91);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(57, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "Value type";
            // 
            // ValueTypeCb
            // 
            this.ValueTypeCb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ValueTypeCb.FormattingEnabled = true;
            this.ValueTypeCb.Location = new System.Drawing.Point(12, 109);
            this.ValueTypeCb.Name = "ValueTypeCb";
            this.ValueTypeCb.Size = new System.Drawing.Size(260, 21);
            this.ValueTypeCb.TabIndex = 2;
            // 
            // PathTb
            // 
            this.PathTb.Location = new System.Drawing.Point(12, 68);
            this.PathTb.Name = "PathTb";
            this.PathTb.Size = new System.Drawing.Size(260, 20);
            this.PathTb.TabIndex = 1;
            this.PathTb.TextChanged += new System.EventHandler(this.PathTb_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 50);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "Path";
            // 
            // SaveBtn
            // 
            this.SaveBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.SaveBtn.Location = new System.Drawing.Point(57, 146);
            this.SaveBtn.Name = "SaveBtn";
            this.SaveBtn.Size = new System.Drawing.Size(103, 23);
            this.SaveBtn.TabIndex = 4;
            this.SaveBtn.Text = "Save";
            this.SaveBtn.UseVisualStyleBackColor = true;
            this.SaveBtn.Click += new System.EventHandler(this.SaveBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(166, 146);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(106, 23);
            this.CancelBtn.TabIndex = 5;
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.UseVisualStyleBackColor = true;
            this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // ParameterSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 181);
            this.Controls.Add(this.SaveBtn);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.ValueTypeCb);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.PathTb);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.NameTb);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ParameterSettingsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Parameter";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Designer
    }

}

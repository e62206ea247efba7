/*
 * User control for browsing and editing the parameters of parameter sources. After SetContaner
 * supplies a SourceCollection, the user picks a source type, filled from the collection's
 * factories, and then a source of that type by name. The list then shows that source's static
 * parameters as gray rows followed by its user parameters. Add, edit and delete in the list go
 * through BaseParameterSettingsForm and are written straight into the chosen source's
 * UserParameters. SelectedSourceType and SelectedSourceId hold the current choice; the add, edit
 * and delete handlers look the source up again by Id and return when none matches.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Solrovan.ManagedPlugins.Components.FixedList;

namespace Solrovan.ManagedPlugins.Components.ParametersParser
{
    #region EditBaseParametersControl

    internal class BaseParametersControl : UserControl
    {

        private string PluginUID;

        /// <summary>
        /// Empty means nothing is chosen. SetContaner resets both fields, and SetSelectedSourceType
        /// resets the Id whenever the type changes.
        /// </summary>
        private string SelectedSourceType;
        private string SelectedSourceId;

        private SourceCollection SourceColl;

        private IContainer components;
        private Solrovan.ManagedPlugins.Components.FixedList.FixedList ParametersFl;
        private ComboBox SourceNameCb;
        private ComboBox SourceTypeCb;
        private Label label1;
        private Label label2;
        private Button EditSourcesBtn;

        #region Init

        public BaseParametersControl()
        {
            this.InitializeComponent();
            this.InitializeControlsDgv();
        }

        private void InitializeControlsDgv()
        {
            this.ParametersFl.MainDgv.ColumnHeadersVisible = true;
            this.ParametersFl.MainDgv.Columns["NameColumn"].HeaderText = "Parameter name";
            this.ParametersFl.MainDgv.Columns["NameColumn"].Width = 90;
            // The value column is replaced by Type and Path, so rows hold name, type and path, the
            // same order as the string arrays passed to ParametersFl.Add and Edit below.
            this.ParametersFl.MainDgv.Columns.Remove("ValueColumn");
            this.ParametersFl.MainDgv.Columns.Add("TypeColumn", "Type");
            this.ParametersFl.MainDgv.Columns["typeColumn"].Width = 60;
            this.ParametersFl.MainDgv.Columns.Add("PathColumn", "Path");
            this.ParametersFl.MainDgv.Columns["PathColumn"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }

        /// <summary>
        /// Must be called before the control is used, because every handler reads SourceColl and
        /// PluginUID. Throws ArgumentException on a null collection or an empty plugin id.
        /// </summary>
        public void SetContaner(SourceCollection sources, string pluginUID)
        {
            if (sources == null || string.IsNullOrEmpty(pluginUID)) {
                throw new ArgumentException();
            }

            this.PluginUID = pluginUID;

            this.SourceColl = sources;

            this.SelectedSourceId = string.Empty;
            this.SelectedSourceType = string.Empty;

            this.SourceColl.Factories.ForEach(x =>
            {
                this.SourceTypeCb.Items.Add(x.SourceTypeName);
            });

            // Starts with no type chosen, which leaves the name combo disabled and the parameter
            // list cleared and disabled.
            this.SetSelectedSourceType();
        }

        #endregion Init

        #region Events

        private void SourceNameCb_SelectedIndexChanged(object sender, EventArgs e)
        {
            try {
                // The combo holds names only, so the Id is recovered by matching Name. If two
                // sources share a name, Find returns the first.
                if (this.SourceNameCb.SelectedItem != null &&
                    this.SourceColl.Sources.Exists(x => x.Name == this.SourceNameCb.SelectedItem.ToString())) {

                    this.SelectedSourceId = this.SourceColl.Sources.Find(x => x.Name == this.SourceNameCb.SelectedItem.ToString()).Id;

                    this.SetSelectedSourceParameters();
                }
            }
            catch (Exception ex) {
                MPluginsCommon.Error(this.PluginUID, ex);
                MessageBox.Show(ex.Message);
            }
        }

        private void SourceTypeCb_SelectedIndexChanged(object sender, EventArgs e)
        {
            try {
                // Only a type offered by some factory is accepted. Picking it rebuilds the name
                // list and clears the selected source.
                if (this.SourceTypeCb.SelectedItem != null &&
                    this.SourceColl.Factories.Exists(x => x.SourceTypeName == this.SourceTypeCb.SelectedItem.ToString())) {

                    this.SelectedSourceType = this.SourceTypeCb.SelectedItem.ToString();
                    
                    this.SetSelectedSourceType();
                }
            }
            catch (Exception ex) {
                MPluginsCommon.Error(this.PluginUID, ex);
                MessageBox.Show(ex.Message);
            }
        }

        private void ParametersFl_AddElement(object sender, EventArgs e)
        {
            this.AddParameterSettings();
        }

        private void ParametersFl_EditElement(object sender, EventArgs e)
        {
            this.EditParameterSettings();
        }

        private void ParametersFl_DeletedElement(object sender, EventArgs e)
        {
            try {
                if (!this.SourceColl.Sources.Exists(x => x.Id == this.SelectedSourceId)) {
                    return;
                }

                // Runs after the list has removed an element. Any user parameter whose Id is no
                // longer a key in ParametersFl.Values is dropped from the source. Static
                // parameters are untouched, since only UserParameters is filtered.
                this.SourceColl.Sources.Find(x => x.Id == this.SelectedSourceId).UserParameters.RemoveAll(
                    parm => !this.ParametersFl.Values.ToList().Exists(x => x.Key == parm.Id));
            }
            catch (Exception ex) {
                MPluginsCommon.Error(this.PluginUID, "Parameters list editing is faild.", ex);
                MessageBox.Show("Parameters list editing is faild.:" + ex.Message);
            }
        }

        #endregion Events

        #region EditSourcies

        private void SetSelectedSourceParameters()
        {
            ParametersSource source = null;
            if (!string.IsNullOrEmpty(this.SelectedSourceId)) {
                source = this.SourceColl.Sources.Find(x => x.Id == this.SelectedSourceId);
            }

            this.ParametersFl.Clear();
            // With no source selected, the list stays empty and disabled.
            bool enabled = (source != null);
            this.ParametersFl.Enabled = enabled;

            if (!enabled) {
                return;
            }

            source.StaticParameters.ForEach(x => 
            {
                // Static parameters are added with the extra true flag and shaded gray.
                // EditParameterSettings also skips them, because it only edits ids found in
                // UserParameters.
                this.ParametersFl.Add(x.Id, new string[] { x.Name, x.ValueType.ToString(), x.Path }, true);
                this.ParametersFl.SetElementColor(x.Id, Color.LightGray);
            });

            source.UserParameters.ForEach(x =>
            {
                this.ParametersFl.Add(x.Id, new string[] { x.Name, x.ValueType.ToString(), x.Path });
            });
        }

        private void SetSelectedSourceType()
        {
            this.ParametersFl.Clear();
            // Clearing the name list and the Id first means a source from the previous type cannot
            // stay selected. SetSelectedSourceParameters then finds no Id and disables the list
            // until a name is picked.
            this.SourceNameCb.Items.Clear();
            this.SelectedSourceId = string.Empty;
            bool enabled = !string.IsNullOrEmpty(this.SelectedSourceType);
            this.SourceNameCb.Enabled = enabled;

            if (enabled) {
                this.SourceColl.Sources.FindAll(x => x.SourceTypeName == this.SelectedSourceType).ForEach(x =>
                {
                    this.SourceNameCb.Items.Add(x.Name);
                });
            }

            this.SetSelectedSourceParameters();
        }

        private void AddParameterSettings()
        {
            try {
                if (!this.SourceColl.Sources.Exists(x => x.Id == this.SelectedSourceId)) {
                    return;
                }

                ParametersSource source = this.SourceColl.Sources.Find(x => x.Id == this.SelectedSourceId);

                // The form gets a clone of the source, used only to check the new name and path
                // against its existing parameters. The new parameter is added to the real source
                // on OK.
                BaseParameterSettingsForm form = new BaseParameterSettingsForm((ParametersSource)source.Clone(), this.PluginUID);

                if (form.ShowDialog() == DialogResult.OK) {
                    source.UserParameters.Add(form.RetParameter);
                    this.ParametersFl.Add(form.RetParameter.Id, new string[] { form.RetParameter.Name, form.RetParameter.ValueType.ToString(), form.RetParameter.Path });
                }
            }
            catch (Exception ex) {
                MPluginsCommon.Error(this.PluginUID, "Parameters list editing is faild.", ex);
                MessageBox.Show("Parameters list editing is faild.:" + ex.Message);
            }
        }

        private void EditParameterSettings()
        {
            try {
                if (!this.SourceColl.Sources.Exists(x => x.Id == this.SelectedSourceId)) {
                    return;
                }

                ParametersSource source = this.SourceColl.Sources.Find(x => x.Id == this.SelectedSourceId);

                string tempId = this.ParametersFl.SelectedElementId;

                // Returns without a dialog when nothing is selected or the selected row is a
                // static parameter, since static ids are not in UserParameters.
                if (string.IsNullOrEmpty(tempId) || !this.ParametersFl.Values.ContainsKey(tempId) || !source.UserParameters.Exists(x => x.Id == tempId)) {
                    return;
                }

                BaseParameter parm = source.UserParameters.Find(x => x.Id == tempId);

                // parm is passed itself, not a copy, so the form updates it in place on Save. The
                // loop below then stores RetParameter, which is that same object, back under its
                // Id.
                BaseParameterSettingsForm form = new BaseParameterSettingsForm(parm, (ParametersSource)source.Clone(), this.PluginUID);

                if (form.ShowDialog() == DialogResult.OK) {
                    for (int i = 0; i < source.UserParameters.Count; i++) {
                        if (source.UserParameters[i].Id == tempId) {
                            source.UserParameters[i] = form.RetParameter;
                        }
                    }
                    this.ParametersFl.Edit(form.RetParameter.Id, new string[] { form.RetParameter.Name, form.RetParameter.ValueType.ToString(), form.RetParameter.Path });
                }
            }
            catch (Exception ex) {
                MPluginsCommon.Error(this.PluginUID, "Parameters list editing is faild.", ex);
                MessageBox.Show("Parameters list editing is faild.:" + ex.Message);
            }
        }
                        
        #endregion EditSourcies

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
            this.ParametersFl = new Solrovan.ManagedPlugins.Components.FixedList.FixedList();
            this.SourceNameCb = new System.Windows.Forms.ComboBox();
            this.SourceTypeCb = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.EditSourcesBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ParametersFl
            // 
            this.ParametersFl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ParametersFl.CanMove = false;
            this.ParametersFl.Enabled = false;
            this.ParametersFl.Location = new System.Drawing.Point(3, 87);
            this.ParametersFl.Name = "ParametersFl";
            this.ParametersFl.Size = new System.Drawing.Size(390, 181);
            this.ParametersFl.TabIndex = 4;
            this.ParametersFl.UseBtn = true;
            this.ParametersFl.UseValueColumn = false;
            this.ParametersFl.EditElement += new System.EventHandler(this.ParametersFl_EditElement);
            this.ParametersFl.AddElement += new System.EventHandler(this.ParametersFl_AddElement);
            this.ParametersFl.DeletedElement += new System.EventHandler(this.ParametersFl_DeletedElement);
            // 
            // SourceNameCb
            // 
            this.SourceNameCb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SourceNameCb.FormattingEnabled = true;
            this.SourceNameCb.Location = new System.Drawing.Point(3, 60);
            this.SourceNameCb.Name = "SourceNameCb";
            this.SourceNameCb.Size = new System.Drawing.Size(238, 21);
            this.SourceNameCb.TabIndex = 2;
            this.SourceNameCb.SelectedIndexChanged += new System.EventHandler(this.SourceNameCb_SelectedIndexChanged);
            // 
            // SourceTypeCb
            // 
            this.SourceTypeCb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SourceTypeCb.FormattingEnabled = true;
            this.SourceTypeCb.Location = new System.Drawing.Point(3, 18);
            this.SourceTypeCb.Name = "SourceTypeCb";
            this.SourceTypeCb.Size = new System.Drawing.Size(238, 21);
            this.SourceTypeCb.TabIndex = 1;
            this.SourceTypeCb.SelectedIndexChanged += new System.EventHandler(this.SourceTypeCb_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Source type";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(70, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Source name";
            // 
            // EditSourcesBtn
            // 
            this.EditSourcesBtn.Enabled = false;
            this.EditSourcesBtn.Location = new System.Drawing.Point(247, 58);
            this.EditSourcesBtn.Name = "EditSourcesBtn";
            this.EditSourcesBtn.Size = new System.Drawing.Size(26, 23);
            this.EditSourcesBtn.TabIndex = 3;
            this.EditSourcesBtn.Text = "...";
            this.EditSourcesBtn.UseVisualStyleBackColor = true;
            // 
            // BaseParametersControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.EditSourcesBtn);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.SourceTypeCb);
            this.Controls.Add(this.SourceNameCb);
            this.Controls.Add(this.ParametersFl);
            this.Name = "BaseParametersControl";
            this.Size = new System.Drawing.Size(396, 271);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Designer

    }
    #endregion EditBaseParametersControl

}

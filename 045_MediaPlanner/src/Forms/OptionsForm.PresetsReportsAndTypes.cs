#define TRACE
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using System.Xml.Schema;
using MediaPlanner.ObjectModel;
using Solrovan;
#if D23
    using Solrovan.API.D23API;    
#endif
#if D3
    using Solrovan.API.D3API;    
#endif

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Форма настроек приложения
    /// </summary>
    public partial class OptionsForm : Form
    {
        #region Methods
        #region Presets
        /// <summary>
        /// Заполнить список пресетов 
        /// </summary>
        void FillPresets(Network net)
        {
            if (net == null)
            {
                MessageBox.Show(Properties.Resources.Str_NetworkNotSelected, Properties.Resources.Str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (RegionsTreeView.Nodes.Count == 0)
                RegionsTreeView.Nodes.Add(Properties.Resources.Str_FederalSpot);

            TreeNode root = RegionsTreeView.Nodes[0];
            if (root == null) return;
            root.ContextMenuStrip = PresetEditContextMenu;

            if (PresetsList == null) return;
                       
            root.Nodes.Clear();
            AvailableSchedules.Items.Clear();

            List<Schedule> currSchedules = new List<Schedule>(component.DataAccessor.GetSchedulesByNetwork(net));

            // для каждой сети заполняем список пресетов
            foreach (RegionItem item in PresetsList)
            {
                if (item.NetworkId == net.Id)
                {
                    TreeNode node = root.Nodes.Add(item.Name);
                    node.Tag = item;
                    node.ContextMenuStrip = PresetEditContextMenu;
                    // каждый пресет заполняем списком расписек
                    if (item.ScheduleItems != null)
                    {
                        foreach (Schedule scheduleItem in item.ScheduleItems)
                        {
                            TreeNode snode = node.Nodes.Add(scheduleItem.Name);
                            snode.Tag = scheduleItem;
                            snode.ContextMenuStrip = PresetEditContextMenu;
                            currSchedules.RemoveAll(delegate(Schedule schedule)
                                {
                                    return schedule.Name.Equals(scheduleItem.Name);
                                });
                        }
                    }
                }
            }

            // заполняем список доступных расписек
            foreach (Schedule sched in currSchedules)
            {
                AvailableSchedules.Items.Add(sched.Name, false);
            }

            root.ExpandAll();
        }

        /// <summary>
        /// Существует ли элемент с данныи наименованием в списке
        /// </summary>
        bool PresetElementContains(int netId, string elementName)
        {
            if (PresetsList == null) return false;

            string elem = elementName.ToLower();
            return PresetsList.Exists(delegate(RegionItem item)
            {
                return (item.Name.ToLower() == elem && item.NetworkId == netId);
            });
        }

        /// <summary>
        /// Добавить в список регион
        /// </summary>
        void AddRegionMenuItem_Click(object sender, EventArgs e)
        {
            if (NetworksList.SelectedItem == null)
            {
                MessageBox.Show(Properties.Resources.Str_NetworkNotSelected, Properties.Resources.Str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            Network currentNet = (Network)NetworksList.SelectedItem;

            EditStringItemForm Frm = new EditStringItemForm();
            if (DialogResult.OK != Frm.ShowDialog()) return;
            
            if (PresetElementContains(currentNet.Id, Frm.StringName))
            {
                MessageBox.Show(Properties.Resources.Str_ElemWithNameExists, Properties.Resources.Str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            
            if (PresetsList == null)
                PresetsList = new List<RegionItem>();

            PresetsList.Add(new RegionItem(currentNet.Id, Frm.StringName));
            FillPresets(currentNet);
        }

        /// <summary>
        /// Удалить из списка регион
        /// </summary>
        void RemoveRegionMenuItem_Click(object sender, EventArgs e)
        {
            object network = NetworksList.SelectedItem;
            if (network == null)
            {
                MessageBox.Show(Properties.Resources.Str_NetworkNotSelected, Properties.Resources.Str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            Network currentNetwork = (Network)network;

            TreeNode node = RegionsTreeView.SelectedNode;
            if (node == null) return;
            if (node.Tag != null)
                if (!(node.Tag is RegionItem)) return;

            RegionItem currentItem = (RegionItem)node.Tag;
            if (currentItem == null) return;

            if (!PresetsList.Remove(currentItem))
            {
                MessageBox.Show(Properties.Resources.Str_ElemNotRemoved, Properties.Resources.Str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            FillPresets(currentNetwork);
        }

        /// <summary>
        /// Мышь на узле списка регионов
        /// </summary>
        void OnNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            TreeNode node = e.Node;

            RemoveScheduleBtn.Enabled = false;
            InsertScheduleBtn.Enabled = false;

            if (node.Tag == null)
            {
                PresetEditContextMenu.Items[0].Enabled = true;
                PresetEditContextMenu.Items[1].Enabled = false;
                return;
            }
            else
            {
                if (node.Tag is RegionItem)
                {
                    PresetEditContextMenu.Items[0].Enabled = false;
                    PresetEditContextMenu.Items[1].Enabled = true;
                }
                if (node.Tag is Schedule)
                {
                    PresetEditContextMenu.Items[0].Enabled = false;
                    PresetEditContextMenu.Items[1].Enabled = false;
                }
            }
            RegionsTreeView.SelectedNode = node;
            InsertScheduleBtn.Enabled = (AvailableSchedules.CheckedItems.Count > 0);
            RemoveScheduleBtn.Enabled = !(node.Tag is RegionItem);
            
        }

        /// <summary>
        /// Выбор расписки в списке доступных
        /// </summary>
        void OnAvailableSchedulesChecked(object sender, EventArgs e)
        {
            InsertScheduleBtn.Enabled = (AvailableSchedules.CheckedItems.Count > 0);
        }

        /// <summary>
        /// Добавить расписку из списка доступных в спот
        /// </summary>
        void InsertScheduleBtn_Click(object sender, EventArgs e)
        {
            object network = NetworksList.SelectedItem;
            if (network == null)
            {
                MessageBox.Show(Properties.Resources.Str_NetworkNotSelected, Properties.Resources.Str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            Network currentNetwork = (Network)network;

            TreeNode node = RegionsTreeView.SelectedNode;
            if (node == null) return;
            if (!(node.Tag is RegionItem)) return;

            RegionItem currentItem = (RegionItem)node.Tag;
            if (currentItem == null) return;

            if (currentItem.ScheduleItems == null)
                currentItem.ScheduleItems = new List<Schedule>();

            List<Schedule> allSchedules = component.DataAccessor.GetSchedulesByNetwork(currentNetwork);

            foreach (var item in AvailableSchedules.CheckedItems)
            {
                string currentSchedName = Convert.ToString(item);
                Schedule sched = allSchedules.Find(delegate(Schedule schedule)
                {
                    return schedule.Name == currentSchedName;
                });

                if (sched == null)
                    continue;

                currentItem.ScheduleItems.Add(sched);
            }

            FillPresets(currentNetwork);
        }

        /// <summary>
        /// Удалить расписку из спота
        /// </summary>
        void RemoveScheduleBtn_Click(object sender, EventArgs e)
        {
            object network = NetworksList.SelectedItem;
            if (network == null)
            {
                MessageBox.Show(Properties.Resources.Str_NetworkNotSelected, Properties.Resources.Str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            Network currentNetwork = (Network)network;

            TreeNode node = RegionsTreeView.SelectedNode;
            if (node == null) return;
            if (!(node.Tag is Schedule)) return;

            Schedule schedule = (Schedule)node.Tag;
            if (schedule == null) return;

            TreeNode parentNode = node.Parent;
            if (parentNode == null) return;
            if (!(parentNode.Tag is RegionItem)) return;

            RegionItem currentItem = (RegionItem)parentNode.Tag;
            if (currentItem == null) return;

            if (currentItem.ScheduleItems != null)
                currentItem.ScheduleItems.Remove(schedule);

            FillPresets(currentNetwork);
        }
        #endregion
        #region Reports
        /// <summary>
        /// Создать новый отчет
        /// </summary>
        private void AddNewReport_Click(object sender, EventArgs e)
        {
            ReportEditor reportEditor = new ReportEditor(reportTemplates);
            if (reportEditor.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            List<ReportTemplate> allReports = AvailableReports.GetReports();
            bool exists = allReports.Exists(delegate(ReportTemplate template)
            {
                return template.Name == reportEditor.ReportName;
            });

            if (exists)
            {
                MessageBox.Show(Properties.Resources.Str_ReportWithNameExists, Properties.Resources.Str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            ReportTemplate newReport = new ReportTemplate(reportEditor.ReportName, ReportTypes.CustomReport);
            newReport.TemplateStatus = ReportTemplate.ReportTemplateStatus.NEW_TEMPLATE;
            List<ReportApplication> applications = MediaPlanner.ObjectModel.Applications.GetApplications();
            foreach (ReportApplication app in applications)
                newReport.ReportApplications.Add(app);

            this.reportTemplates.Add(newReport);
            this.reportTemplatesGrid.DataSource = new BindingList<ReportTemplate>(this.reportTemplates
                .Where(x => x.TemplateStatus != ReportTemplate.ReportTemplateStatus.DELETED_TEMPLATE).ToList());
            this.xsltTemplateTextBox.Clear();

            this.FillTemplates();
        }

        /// <summary>
        /// Редактировать отчет
        /// </summary>
        private void EditReportButton_Click(object sender, EventArgs e)
        {
            string currentRowName = (string)reportTemplatesGrid.CurrentRow.Cells[2].Value;
            foreach (ReportTemplate template in this.reportTemplates)
            {
                if (template.Name != currentRowName)
                    continue;

                if (template.ReportType != ReportTypes.CustomReport)
                {
                    MessageBox.Show(Properties.Resources.Str_CantRenameReport, Properties.Resources.Str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                ReportEditor reportEditor = new ReportEditor(currentRowName, this.reportTemplates);
                if (reportEditor.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                if (reportEditor.ReportName == currentRowName)
                    return;

                template.Name = reportEditor.ReportName;
                reportTemplatesGrid.CurrentRow.Cells[2].Value = reportEditor.ReportName;
                template.TemplateStatus = ReportTemplate.ReportTemplateStatus.EDIT_TEMPLATE_NAME;
                reportTemplatesGrid.InvalidateCell(reportTemplatesGrid.CurrentRow.Cells[2]);
                return;
            }
        }

        /// <summary>
        /// Удалить отчет
        /// </summary>
        private void RemoveReport_Click(object sender, EventArgs e)
        {
            string currentRowName = (string)reportTemplatesGrid.CurrentRow.Cells[2].Value;
            
            BindingList<ReportTemplate> res = new BindingList<ReportTemplate>();
            foreach (ReportTemplate template in this.reportTemplates)
            {
                if (template.Name == currentRowName)
                {
                    if (template.ReportType != ReportTypes.CustomReport)
                    {
                        MessageBox.Show(Properties.Resources.Str_CantDeleteReport, Properties.Resources.Str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    template.TemplateStatus = ReportTemplate.ReportTemplateStatus.DELETED_TEMPLATE;
                }
                else if (template.TemplateStatus != ReportTemplate.ReportTemplateStatus.DELETED_TEMPLATE)
                    res.Add(template);
            }

            this.reportTemplatesGrid.DataSource = res;
            this.xsltTemplateTextBox.Clear();

            this.FillTemplates();
        }

        #endregion

        #region PaymentsType

        private void LoadPaymentWaysList()
        {
            this.PaymentTypeColumn.ColorColumnName = "ColorTypeColumn";            
            PaymentTypesBindingSource.DataSource = component.DataAccessor.GetPaymentTypes();
        }

        private void SavePaymentWays()
        {
            List<PaymentType> currentTypes = component.DataAccessor.GetPaymentTypes();

            List<PaymentType> modifiedList = (List<PaymentType>)PaymentTypesBindingSource.DataSource;
            foreach (var spType in modifiedList)
            {
                if (!currentTypes.Exists(paymentType => paymentType.Name == spType.Name))
                    component.DataAccessor.AddPaymentType(spType);
                else
                    component.DataAccessor.UpdatePaymentType(spType);
            }

            foreach (var paymentType in currentTypes)
            {
                if (!modifiedList.Exists(spType => paymentType.Name == spType.Name))
                    component.DataAccessor.DeletePaymentType(paymentType);
            }
        }

        private void AddSpotType_Click(object sender, EventArgs e)
        {
            string spotType = SpotsType.Text.Trim();
            if (String.IsNullOrEmpty(spotType))
                return;

            List<PaymentType> currentTypes = CpyPaymentTypes((List<PaymentType>)PaymentTypesBindingSource.DataSource);
            if (currentTypes.Exists(paymentType => paymentType.Name == spotType))
            {
                MessageBox.Show(Properties.Resources.Str_AdvertsimentTypeExists, Properties.Resources.Str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            currentTypes.Add(new MediaPlanner.ObjectModel.PaymentType(spotType, Color.White));
            PaymentTypesBindingSource.DataSource = currentTypes;
            SpotsType.Text = "";
        }

        private List<PaymentType> CpyPaymentTypes(List<PaymentType> paymentTypes)
        {
            List<PaymentType> cpyPaymentTypes = new List<PaymentType>();
            foreach (PaymentType item in paymentTypes)
            {
                PaymentType newItem = new PaymentType();
                newItem.Id = item.Id;
                newItem.Name = item.Name;
                newItem.Color = item.Color;
                cpyPaymentTypes.Add(newItem);
            }

            return cpyPaymentTypes;
        }

        private PaymentType GetTypeByName(string typeName)
        {
            List<PaymentType> currentTypes = (List<PaymentType>)PaymentTypesBindingSource.DataSource;
            return currentTypes.Find(currentItem => currentItem.Name == typeName);
        }

        private void RemoveSpotType_Click(object sender, EventArgs e)
        {
            if (PaymentTypesDataGridView.SelectedRows.Count == 0)
                return;

            string paymentTypeName = Convert.ToString(PaymentTypesDataGridView.SelectedRows[0].Cells["PaymentTypeColumn"].Value);
            PaymentType selectedPaymentType = GetTypeByName(paymentTypeName);

            List<PaymentType> currentTypes = CpyPaymentTypes((List<PaymentType>)PaymentTypesBindingSource.DataSource);

            if (component.DataAccessor.IsPaymentTypeUsed(selectedPaymentType))
            {
                MessageBox.Show(Properties.Resources.Str_CantDeletePaymentType, Properties.Resources.Str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }            

            if (DialogResult.OK != MessageBox.Show(Properties.Resources.Str_PaymentTypeDeleteQuest, "", MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
            {
                return;
            }

            currentTypes.RemoveAll(paymentType => paymentType.Name == selectedPaymentType.Name);
            PaymentTypesBindingSource.DataSource = currentTypes;
        }

        private void PaymentTypeSelectChanged(string selectedPaymentName)
        {
            if (String.IsNullOrEmpty(selectedPaymentName))
                return;

            foreach (PaymentWay fixedMode in Enum.GetValues(typeof(PaymentWay)))
            {
                string paymentWayName = MediaPlannerUtils.PaymentWayToString(fixedMode);
                if (selectedPaymentName == paymentWayName)
                {
                    RemoveSpotType.Enabled = false;
                    return;
                }
            }

            RemoveSpotType.Enabled = true;
        }

        private void OnSpotTypesGridCellClick(object sender, DataGridViewCellEventArgs e)
        {
            if ((e.RowIndex < 0) || (e.ColumnIndex < 0))
                return;            

            DataGridViewRow currentRow = PaymentTypesDataGridView.Rows[e.RowIndex];
            if (currentRow == null)
                return;            

            storm.controls.DataGridViewColoredCell paymentTypeCell = (storm.controls.DataGridViewColoredCell)currentRow.Cells["PaymentTypeColumn"];
            if (paymentTypeCell == null)
                return;

            string typeName = Convert.ToString(paymentTypeCell.Value);
            
            PaymentTypeSelectChanged(typeName);

            if (e.ColumnIndex != 1)
                return;            

            PaymentType selectedPaymentType = GetTypeByName(typeName);

            colorDialog.Color = selectedPaymentType.Color;
            if (DialogResult.OK == colorDialog.ShowDialog())
            {
                selectedPaymentType.Color = colorDialog.Color;
                paymentTypeCell.Color = colorDialog.Color;                
                DataGridViewCell typeCell = currentRow.Cells["ColorTypeColumn"];
                if (typeCell != null)
                    typeCell.Value = colorDialog.Color;
                PaymentTypesDataGridView.Refresh();
            }
        }
        #endregion
        #region Catalog
        private void SelectCatalogButton_Click(object sender, EventArgs e)
        {
            FolderBrowser.SelectedPath = ReportCatalogTextBox.Text;
            if (DialogResult.OK != FolderBrowser.ShowDialog())
            {
                return;
            }

            if (!Directory.Exists(FolderBrowser.SelectedPath))
            {
                MessageBox.Show(String.Format(Properties.Resources.Str_PathIsNotExist, FolderBrowser.SelectedPath), Properties.Resources.Str_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            ReportCatalogTextBox.Text = FolderBrowser.SelectedPath;
        }
        #endregion

        #region SpotTypes

        private int GetNextSpotShowType()
        {
            int nextType = SpotShowTypesList.Max(x => x.ShowType);

            nextType++;

            return nextType;
        }

        private SpotShowType GetSelectedSpotShowType()
        {
            if (SpotTypesDataGridView.SelectedRows.Count == 0)
                return null;

            SpotShowType boundItem = (SpotShowType)SpotTypesDataGridView.SelectedRows[0].DataBoundItem;
            return SpotShowTypesList.FirstOrDefault(x => x.Name == boundItem.Name);
        }

        private void addSpotTypeButton_Click(object sender, EventArgs e)
        {            
            EditSpotTypeForm spotTypeForm = new EditSpotTypeForm(SpotType.ShowSpot);
            spotTypeForm.OnCheckString += new CheckString(OnAddSpotTypeCheckName);
            if (DialogResult.Cancel == spotTypeForm.ShowDialog())
                return;

            SpotShowType spotShowType = new SpotShowType(-1, GetNextSpotShowType(), spotTypeForm.StringName, false, spotTypeForm.SpotType);
            SpotShowTypesList.Add(spotShowType);
            UpdateSpotTypesList(SpotShowTypesList);
        }

        private void editSpotTypeButton_Click(object sender, EventArgs e)
        {            
            SpotShowType spotShowType = GetSelectedSpotShowType();
            if (spotShowType == null)
                return;

            if (spotShowType.SystemType)
                return;

            EditSpotTypeForm spotTypeForm = new EditSpotTypeForm(spotShowType.Template);
            spotTypeForm.ParentObject = spotShowType;
            spotTypeForm.OnCheckString += new CheckString(OnEditSpotTypeCheckName);
            spotTypeForm.StringName = spotShowType.Name;
            if (DialogResult.Cancel == spotTypeForm.ShowDialog())
                return;            
            
            spotShowType.Name = spotTypeForm.StringName;
            spotShowType.ChangeTemplate(spotTypeForm.SpotType);

            UpdateSpotTypesList(SpotShowTypesList);
        }

        private bool OnAddSpotTypeCheckName(object parent, string sString)
        {
            sString = sString.Trim();
            if (String.IsNullOrEmpty(sString))
            {
                MessageBox.Show(Properties.Resources.Str_EmptyInputValue, Properties.Resources.Str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            SpotShowType itemWithName = SpotShowTypesList.FirstOrDefault(x => x.Name.ToLower() == sString.ToLower());
            if (itemWithName != null)
            {
                MessageBox.Show(Properties.Resources.Str_SpotTypeWithNameExists, Properties.Resources.Str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        private bool OnEditSpotTypeCheckName(object parent, string sString)
        {
            sString = sString.Trim();
            if (String.IsNullOrEmpty(sString))
            {
                MessageBox.Show(Properties.Resources.Str_EmptyInputValue, Properties.Resources.Str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            SpotShowType itemWithName = SpotShowTypesList.FirstOrDefault(x => x.Name.ToLower() == sString.ToLower());
            if (itemWithName != null)
            {
                if ((SpotShowType)parent != itemWithName)
                {
                    MessageBox.Show(Properties.Resources.Str_SpotTypeWithNameExists, Properties.Resources.Str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }

            return true;
        }

        private void removeSpotTypeButton_Click(object sender, EventArgs e)
        {            
            SpotShowType spotShowType = GetSelectedSpotShowType();
            if (spotShowType == null)
                return;

            if (spotShowType.SystemType)
                return;

            if (component.DataAccessor.SpotTypeUsedInMediaplans(spotShowType))
            {
                MessageBox.Show(Properties.Resources.Str_SpotTypeUsed, Properties.Resources.Str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (component.DataAccessor.SpotTypeUsedInBaseCosts(spotShowType))
            {
                MessageBox.Show(Properties.Resources.Str_SpotTypeUsedInBaseCosts, Properties.Resources.Str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            SpotShowTypesList.Remove(spotShowType);
            UpdateSpotTypesList(SpotShowTypesList);
        }

        private void OnSpotTypeSelectionChanged(object sender, EventArgs e)
        {
            SpotShowType spotShowType = GetSelectedSpotShowType();

            editSpotTypeButton.Enabled = (spotShowType != null) && !spotShowType.SystemType;
            removeSpotTypeButton.Enabled = (spotShowType != null) && !spotShowType.SystemType;
        }

        #endregion

        private void OnVatEnabled(object sender, EventArgs e)
        {
            vatValueTextBox.Enabled = vatEnableCheckBox.Checked;
        }

        private void OnChangeAttributeType(object sender, EventArgs e)
        {
            RadioButton currentSender = (RadioButton)sender;
            if (!currentSender.Checked)
                return;

            MediaType mediaType = (MediaType)currentSender.Tag;
            if (!attributesInfo.ContainsKey(mediaType))
                return;

            attrSource.DataSource = new BindingList<PhonogramAttributeInfo>(attributesInfo[mediaType]);
        }

        #region Settings

        private void FillingProgressEnabled_CheckedChanged(object sender, EventArgs e)
        {
            FillingProgressScale.Enabled = FillingProgressEnabled.Checked;
        }

        #endregion

        #region MP name template
        private void MpNameTemplateButton_Click(object sender, EventArgs e)
        {
            Button currentSender = (Button)sender;
            Point p = new Point(currentSender.Width, 0);
            p = currentSender.PointToScreen(p);
            MpNameTemplateContextMenuStrip.Show(p);
        }
        #endregion

        #endregion
    }
}

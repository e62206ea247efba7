/*
 * Backs part of the options dialog: it checks and applies edits to report templates, writes every
 * edited value back into the settings object when OK is pressed, edits colors and font flags per
 * display item, records mouse bindings using a timer to tell single clicks from double clicks, and
 * handles the conflicts grid, log folder, shortcut keys and network presets. okButton_Click is the
 * main path. It first flushes the open editors into their objects and copies grid lists into
 * tempSettings. It then validates, stores the report templates through DataAccessor, copies
 * controls and tempSettings into settings, and calls Save. The handlers share form state such as
 * curReportTemplate, currentDisplayItem, currentMouseActionItem, savedClick, tempSettings and
 * settings.
 */
using MediaPlanner.Properties;
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml.Xsl;
using Solrovan;
using Solrovan.Sys;
using MediaPlanner.Utilities;
using MediaPlanner.ObjectModel;
using storm.controls;
using Wintellect.PowerCollections;
using regex = System.Text.RegularExpressions;
using System.Linq;

namespace MediaPlanner.Forms
{
    public partial class OptionsForm : Form
    {
        /// <summary>
        /// Header cells report -1 for row or column, so only real cells are handled. The cell's
        /// error text is cleared, and the XSLT box is emptied and then refilled by FillTemplates
        /// from the current row's active application.
        /// </summary>
        void reportTemplatesGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex != -1 && e.ColumnIndex != -1)
            {
                DataGridViewCell currentCell = reportTemplatesGrid[e.ColumnIndex, e.RowIndex];
                currentCell.ErrorText = string.Empty;
                xsltTemplateTextBox.Clear();
                FillTemplates();
            }
        }

        /// <summary>
        /// Keeps the focus on the row while its name or application is empty. The placeholder new
        /// row is exempt. Only the first empty cell is marked, so a row with both cells empty shows
        /// the error on the name first.
        /// </summary>
        void reportTemplatesGrid_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            DataGridViewRow row = reportTemplatesGrid.Rows[e.RowIndex];
            if (row.IsNewRow) return;

            DataGridViewCell cellName = row.Cells[reportTemplateNameColumn.Name];
            DataGridViewCell cellApp = row.Cells[reportTemplateApplicationColumn.Name];

            if (string.IsNullOrEmpty(cellName.Value as string))
            {
                cellName.ErrorText = Resources.Str_EmptyInputValue;
                e.Cancel = true;
                return;
            }
            if (string.IsNullOrEmpty(cellApp.Value as string))
            {
                cellApp.ErrorText = Resources.Str_EmptyInputValue;
                e.Cancel = true;
                return;
            }
        }


        /// <summary>
        /// Nothing is read or saved unless the permission check passes.
        /// </summary>
        void okButton_Click(object sender, EventArgs e)
        {
            if (!component.CheckPermission(RIGHTS.Right_Handbooks_Common, true)) return;

            // The template text box and the display item editors only write back when the
            // selection changes, so the values still on screen are flushed into their objects
            // before anything is read.
            SaveTemplates();
            SaveDisplayItem(currentDisplayItem);
            SaveSpotTypesList();

            List<UserAttributeSetting> attributeSettings = new List<UserAttributeSetting>();

            // An attribute is stored only if at least one of its three flags is set. An attribute
            // with all flags false is left out of UserAttributeSettings.
            foreach (KeyValuePair<MediaType, List<PhonogramAttributeInfo>> item in attributesInfo)
            {
                foreach (PhonogramAttributeInfo attrInfo in item.Value)
                {
                    if (attrInfo.CheckConflicts || attrInfo.DisallowConflicts || attrInfo.AdvertisingGridShowing)
                    {
                        UserAttributeSetting setting = new UserAttributeSetting
                        {
                            AttributeId = attrInfo.Id,
                            CheckConflicts = attrInfo.CheckConflicts,
                            DisallowConflicts = attrInfo.DisallowConflicts,
                            AdvertisingGridShowing = attrInfo.AdvertisingGridShowing,
                        };
                        attributeSettings.Add(setting);
                    }
                }
            }
            tempSettings.UserAttributeSettings = new ImmutableList<UserAttributeSetting>(attributeSettings);

            // The grid's source is the NamedConflictValue list built by LoadPossibleConflicts, and
            // each row becomes a ConflictValue in the same order.
            List<NamedConflictValue> possibleConflicts = (List<NamedConflictValue>)dataGridPossibleConflicts.DataSource;
            List<ConflictValue> conflictValues = new List<ConflictValue>();

            foreach (NamedConflictValue item in possibleConflicts)
            {
                conflictValues.Add(new ConflictValue(item.Conflict, item.Checked));
            }

            tempSettings.ClosedDayPossibleConflicts = new ImmutableList<ConflictValue>(conflictValues);

            // The ShortcutByType method of a probe MpShortcut, built from the row's type, serves
            // as the Find predicate. A grid row with no matching entry in the settings list is
            // skipped.
            var shortcuts = (List<MpShortcut>)ShortcutsDataGrid.DataSource;
            var settingsShortcuts = new List<MpShortcut>(settings.ShortCuts.ToArray());

            foreach (var shortcut in shortcuts)
            {
                var item = settingsShortcuts.Find(new MpShortcut(shortcut.ShortCutType).ShortcutByType);
                if (item != null)
                {
                    item.ShortCutCode = shortcut.ShortCutCode;
                }
            }

            // The int.Parse calls further down depend on this check. When it fails, the dialog
            // stays open and the offending control is marked.
            if (!ValidateForm())
                return;

            // A template's status decides the call. A new template is added once for each of its
            // applications, a deleted one is removed, and any other status is sent as an update.
            foreach (ReportTemplate template in reportTemplates)
            {
                if (ReportTemplate.ReportTemplateStatus.NEW_TEMPLATE == template.TemplateStatus)
                {
                    foreach (ReportApplication application in template.ReportApplications)
                    {
                        component.DataAccessor.AddReportTemplate(template, application);
                    }
                    continue;

                }
                if (template.TemplateStatus == ReportTemplate.ReportTemplateStatus.DELETED_TEMPLATE)
                {
                    component.DataAccessor.DeleteReportTemplate(template);
                    continue;
                }
                component.DataAccessor.UpdateReportTemplate(template);
            }

            settings.MediaPlanDefaultPeriodView = tempSettings.MediaPlanDefaultPeriodView;
            settings.MediaPlanReadOnlyStatuses[MediaPlanStatus.Approved] = ApprovedForReadingCheckBox.Checked;
            settings.MediaPlanReadOnlyStatuses[MediaPlanStatus.Blocked] = BlockedForReadingCheckBox.Checked;
            settings.MediaPlanReadOnlyStatuses[MediaPlanStatus.Reserved] = ReservedForReadingCheckBox.Checked;
            settings.MediaPlanReadOnlyStatuses[MediaPlanStatus.OnAir] = OnAirForReadingCheckBox.Checked;
            settings.MediaPlanCalculateBalanceStatuses[MediaPlanStatus.None] = NoneForBalanceCheckBox.Checked;
            settings.MediaPlanCalculateBalanceStatuses[MediaPlanStatus.Agreed] = AgreedForBalanceCheckBox.Checked;
            settings.MediaPlanCalculateBalanceStatuses[MediaPlanStatus.Approved] = ApprovedForBalanceCheckBox.Checked;
            settings.MediaPlanCalculateBalanceStatuses[MediaPlanStatus.Reserved] = ReservedForBalanceCheckBox.Checked;
            settings.MediaPlanCalculateBalanceStatuses[MediaPlanStatus.OnAir] = OnAirForBalanceCheckBox.Checked;
            settings.MediaPlanCalculateBalanceStatuses[MediaPlanStatus.Blocked] = BlockedForBalanceCheckBox.Checked;
            settings.MediaPlanCalculateBalanceStatuses[MediaPlanStatus.Closed] = ClosedForBalanceCheckBox.Checked;
            settings.CurrencyName = currencyNameTextBox.Text;
            settings.MpNameTemplate = MpNameTemplateTextBox.Text.Trim();
            // SelectedIndex is cast straight to the enum, so the list items must be in the same
            // order as the ConflictWorkType values. The other casts from SelectedIndex below
            // follow the same rule.
            settings.SeveralSpotsInBlock = (ConflictWorkType)severalSpotsInBlockList.SelectedIndex;
            // Convert.ToBoolean on the index gives false for item 0 and true for any other item.
            settings.PhLabelsExists = Convert.ToBoolean(emptyPhLabelsList.SelectedIndex);
            settings.UseStaticSpotsInBlockCheck = useStaticSpotsInBlock.Checked;
            settings.VoiceRepeatCheck.Enabled = voiceRepeatCheckBox.Checked;
            settings.SimplifiedMediaPlanStateCheck = simplifiedStateControlСheckBox.Checked;
            settings.SimplifiedMediaPlanModeCheck = simplifiedModeControlСheckBox.Checked;
            settings.HideIgnoredMediaPlans = HideIgniredMediaPlansCheckBox.Checked;
            settings.DisableEqualsMediaPlanNameCheck = disableEqualsMpNameСheckBox.Checked;
            settings.OneClientConflictCheck = oneClientConflictCheck.Checked;
            settings.DisallowAddSpotToOverflowBlock = disallowAddSpotToOverflowBlockCheck.Checked;
            settings.DisallowChangeStateToReservedWithOverflowBlock
                = disallowChangeStateToReservedWithOverflowBlockCheck.Checked;
            settings.PhonogramBroadcastNotEqualsToBlockBroadcast = (ConflictWorkType)controlBlockPhBroadcastsList.SelectedIndex;
            settings.PhWithBroadcastInBlockWithoutBroadcast = (ConflictWorkType)controlBlocWithoutBroadcastList.SelectedIndex;
            settings.PhWithoutBroadcastInBlockWithBroadcast = (ConflictWorkType)controlPhWithoutBroadcastList.SelectedIndex;
            settings.SpotsWithSamePositions = (ConflictWorkType)checkSpotsPositionsList.SelectedIndex;
            // The text box holds seconds and the setting stores milliseconds, so "30" becomes
            // 30000. The bill delay two lines below is stored as typed, without scaling.
            settings.DefaultPhonogramDuration = int.Parse(defaultPhonogramDuration.Text) * 1000;
            settings.DefaultDirectInclusionDuration = int.Parse(defaultDirectInclusionDurationTextBox.Text) * 1000;
            settings.DefaultInnerPhonogramDuration = int.Parse(defaultDurationInnerPhonogramTextBox.Text) * 1000;
            settings.DefaultPeridDelayForBill = int.Parse(defaultPeridDelayForBillTextBox.Text);
            // Colors, styles and click actions were edited into tempSettings by other parts of the
            // dialog and are copied across here as a block.
            settings.FullCellColor = tempSettings.FullCellColor;
            settings.FullCellOutlineColor = tempSettings.FullCellOutlineColor;
            settings.PartialCellColor = tempSettings.PartialCellColor;
            settings.WeekendCellColor = tempSettings.WeekendCellColor;
            settings.ClosedDayCellColor = tempSettings.ClosedDayCellColor;
            settings.EmptyCellColor = tempSettings.EmptyCellColor;
            settings.DisabledCellColor = tempSettings.DisabledCellColor;
            settings.ConflictColor = tempSettings.ConflictColor;
            settings.ConflictVerticalSectionColor = tempSettings.ConflictVerticalSectionColor;
            settings.ConflictVerticalSectionBackColor = tempSettings.ConflictVerticalSectionBackColor;
            settings.CommaColor = tempSettings.CommaColor;
            settings.ManagerVersionColor = tempSettings.ManagerVersionColor;
            settings.TrafficManagerVersionColor = tempSettings.TrafficManagerVersionColor;
            settings.FirstInBlockCellColor = tempSettings.FirstInBlockCellColor;
            settings.SecondInBlockCellColor = tempSettings.SecondInBlockCellColor;
            settings.ThirdInBlockkCellColor = tempSettings.ThirdInBlockkCellColor;
            settings.LastInBlockCellColor = tempSettings.LastInBlockCellColor;
            settings.ReleasedTrailerStyle = tempSettings.ReleasedTrailerStyle;
            settings.NotReleasedTrailerStyle = tempSettings.NotReleasedTrailerStyle;
            settings.BonusReleaseStyle = tempSettings.BonusReleaseStyle;
            settings.SetPhonogramReleasedClick = tempSettings.SetPhonogramReleasedClick;
            settings.SetPhonogramNotReleasedClick = tempSettings.SetPhonogramNotReleasedClick;
            settings.MediaPlanSpotsInTimeStateStyle = tempSettings.MediaPlanSpotsInTimeStateStyle;
            settings.UserAttributeSettings = tempSettings.UserAttributeSettings;
            settings.ClosedDayPossibleConflicts = tempSettings.ClosedDayPossibleConflicts;
            settings.DefaultSpotPosition = tempSettings.DefaultSpotPosition;
            settings.LogbookEnableCheck = EnableLogWriter.Checked;
            settings.LogbookPath = CacheBookPath.Text;
            settings.VatEnabled = vatEnableCheckBox.Checked;

            try
            {
                // Convert.ToSingle uses the current culture's decimal separator. On a parse error
                // the warning is shown and the method returns before settings.Save, with the
                // dialog still open. The assignments above have already been made on settings by
                // then.
                settings.VatValue = Convert.ToSingle(vatValueTextBox.Text.Trim());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.Str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Region presets are only written when the dialog edits common options.
            if (OptionType.Common == CurrentOption)
            {
                settings.RegionItems = new ImmutableList<RegionItem>(PresetsList);
            }



            // Each integer setting with its own check box takes its enabled flag and number from
            // the paired controls. ValidateForm has already made sure each number is a
            // non-negative integer.
            foreach (Setting<int> setting in settingsBindings.Keys)
            {
                Pair<CheckableGroupBox, TextBox> pair = settingsBindings[setting];
                SaveSettingGroupBox(setting, pair.First, pair.Second);
            }

            // Item 0 stores false, and any other item stores true.
            settings.AlphaIdentifierCheck = Convert.ToBoolean(SpotsViewStyleList.SelectedIndex);

            settings.HorizontalGridScaleValue = (float)HorizontalGridScale.Value;
            settings.FillingProgressEnabled = FillingProgressEnabled.Checked;
            settings.FillingProgressScale = (float)FillingProgressScale.Value;

            settings.MediaplanPeriodBySpotsPositions = MediaplanPeriodBySpotsCheckBox.Checked;

            settings.BillNameAutoGenerate = BillAutoNameGenerateCheckBox.Checked;

            settings.OccupationTimeExtendedInfo = ExtInfoForOccupationTimeCheckBox.Checked;

            // The grid's DataSource must be a List<StaticBlock> for this cast to work.
            settings.StaticSpotsInBlock = new ImmutableList<StaticBlock>((List<StaticBlock>)SheduleServiceDataGrid.DataSource);

            settings.ReportCatalog = ReportCatalogTextBox.Text;
            settings.AutoOpenReport = openReportCheckBox.Checked;
            // If no radio button is checked, ReportSaveType keeps its previous value.
            if (createNewReportRadioButton.Checked)
                settings.ReportSaveType = ReportSaveType.CreateNewReport;
            if (overrideReportRadioButton.Checked)
                settings.ReportSaveType = ReportSaveType.OverrideReport;
            if (askReportRadioButton.Checked)
                settings.ReportSaveType = ReportSaveType.SendQuestionReport;

            settings.RoundPrecission = roundPrecissionComboBox.SelectedIndex;
            settings.PrecissionType = (PrecissionType)roundTypePrecissionComboBox.SelectedIndex;
            settings.ImportExcelStartCellAddress = startCellAddressTextBox.Text;
            settings.ImportExcelSelectSheet = selectSheetToImportCheckBox.Checked;
            // This overwrites the value copied from tempSettings above, so the combo box selection
            // is what gets saved.
            settings.DefaultSpotPosition = (TrailerPlacementMethod)DefaultSpotPositionsComboBox.SelectedIndex;
            // Everything assigned above is persisted in this single call. Payment ways are saved
            // separately afterwards.
            settings.Save(component.DataAccessor, component.SettingsNode);

            SavePaymentWays();

            System.Text.StringBuilder logMessage = new System.Text.StringBuilder();

            // Any option type other than Local is logged as a change to common options.
            if (OptionType.Local == CurrentOption)
            {
                logMessage.Append("@ Local options was changed ");
            }
            else
            {
                logMessage.Append("@ Common options was changed ");
            }
            component.WriteLog(logMessage.ToString(), Actions.Change_settings);

            // Setting DialogResult on a modal form closes it with OK.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first failure. It marks that control
        /// through errorProvider and switches to the tab that holds it. For example, "abc" as the
        /// default phonogram duration fails the second check and opens the general tab. The
        /// phonogram duration and the bill delay only need to parse, so zero or negative values
        /// pass. The two durations checked further down must be above zero.
        /// </summary>
        bool ValidateForm()
        {
            if (string.IsNullOrEmpty(currencyNameTextBox.Text))
            {
                SetErrorProvider(currencyNameTextBox, -20, Resources.Str_EmptyInputValue);
                OverrideSelectTab(generalOptionsTabPage);
                return false;
            }

            int value;

            if (!int.TryParse(defaultPhonogramDuration.Text, out value))
            {
                SetErrorProvider(defaultPhonogramDuration, -20, Resources.Str_InvalidInputValue);
                OverrideSelectTab(generalOptionsTabPage);
                return false;
            }

            if (!int.TryParse(defaultPeridDelayForBillTextBox.Text, out value))
            {
                SetErrorProvider(defaultPeridDelayForBillTextBox, -20, Resources.Str_InvalidInputValue);
                OverrideSelectTab(generalOptionsTabPage);
                return false;
            }

            // Each integer field paired with a check box on the conflict page must be zero or
            // greater.
            foreach (Pair<CheckableGroupBox, TextBox> pair in settingsBindings.Values)
            {
                if (!IsUnsignedIntNumber(pair.Second.Text))
                {
                    SetErrorProvider(pair.Second, -20, Resources.Str_InvalidInputValue);
                    OverrideSelectTab(conflictPage);
                    return false;
                }
            }

            try
            {
                // The throw sends a value of zero or below to the same catch as a parse failure,
                // so "0", "-5" and "x" are all rejected.
                if (int.Parse(defaultDirectInclusionDurationTextBox.Text) <= 0) throw new Exception();
            }
            catch
            {
                SetErrorProvider(defaultDirectInclusionDurationTextBox, -20, Resources.Str_InvalidInputValue);
                OverrideSelectTab(generalOptionsTabPage);
                return false;
            }

            try
            {
                if (int.Parse(defaultDurationInnerPhonogramTextBox.Text) <= 0) throw new Exception();
            }
            catch
            {
                SetErrorProvider(defaultDurationInnerPhonogramTextBox, -20, Resources.Str_InvalidInputValue);
                OverrideSelectTab(generalOptionsTabPage);
                return false;
            }

            // The pattern has no anchors, so the check passes when any part of the text is letters
            // followed by digits, such as "A1" or "B12".
            if (!regex::Regex.IsMatch(startCellAddressTextBox.Text, @"[A-Za-z]+\d+"))
            {
                SetErrorProvider(startCellAddressTextBox, 0, Resources.Str_InvalidInputValue);
                OverrideSelectTab(importExcelTabPage);
                return false;
            }

            return true;
        }

        /// <summary>
        /// A negative padding draws the error icon inside the control's right edge. The start cell
        /// box uses 0, which puts the icon just outside it.
        /// </summary>
        void SetErrorProvider(Control control, int padding, String message)
        {
            errorProvider.SetError(control, message);
            errorProvider.SetIconPadding(control, padding);
        }

        /// <summary>
        /// Only the XSLT spreadsheet processor has a template box. For any other processor type the
        /// result is null.
        /// </summary>
        TextBox GetCurrentTemplateBox()
        {
            ReportProcessorType ProcessorType = GetCurrentReportProcessorType();
            if (ReportProcessorType.XSLT_SPREADSHEET == ProcessorType)
            {
                return xsltTemplateTextBox;
            }
            return null;
        }

        /// <summary>
        /// The filter is only set for the XSLT spreadsheet processor. For other types the dialog
        /// comes back with whatever filter it last had.
        /// </summary>
        OpenFileDialog GetCurrentTemplateOpenFileDialog()
        {
            ReportProcessorType ProcessorType = GetCurrentReportProcessorType();
            if (ReportProcessorType.XSLT_SPREADSHEET == ProcessorType)
            {
                openFileDialog.Filter = "XSL files (*.xsl)|*.xsl|XSLT files (*.xslt)|*.xslt|All files (*.*)|*.*";
            }
            return openFileDialog;
        }

        /// <summary>
        /// Reads the ReportTemplate bound to the current cell's row and puts its active
        /// application's XSLT into the text box. curReportTemplate then points to that template, or
        /// to null for an unbound row. With no current cell it becomes null, which makes
        /// SaveTemplates do nothing.
        /// </summary>
        void FillTemplates()
        {
            if (reportTemplatesGrid.CurrentCell != null)
            {
                DataGridViewRow row = reportTemplatesGrid.Rows[reportTemplatesGrid.CurrentCell.RowIndex];
                ReportTemplate template = (ReportTemplate)row.DataBoundItem;
                if (null != template)
                {
                    ReportApplication application = template.ActiveApplication;
                    xsltTemplateTextBox.Text = application.XsltTemplate;
                }
                curReportTemplate = template;
                UpdateReportProcessorAreas();

            }
            else
                curReportTemplate = null;
        }

        /// <summary>
        /// This is the counterpart of FillTemplates. It writes the text box back into the
        /// application it was filled from, and skips the write when no template or active
        /// application is current.
        /// </summary>
        void SaveTemplates()
        {
            if (null != curReportTemplate && null != curReportTemplate.ActiveApplication)
            {
                ReportApplication application = curReportTemplate.ActiveApplication;
                application.XsltTemplate = xsltTemplateTextBox.Text;
            }
        }

        /// <summary>
        /// Loads a paired check box and text box from a Setting&lt;int&gt;. SaveSettingGroupBox
        /// below writes them back.
        /// </summary>
        static void FillSettingGroupBox(Setting<int> setting, CheckableGroupBox groupBox, TextBox textBox)
        {
            groupBox.Checked = setting.Enabled;
            textBox.Text = setting.Value.ToString();
        }

        static void SaveSettingGroupBox(Setting<int> setting, CheckableGroupBox groupBox, TextBox textBox)
        {
            setting.Enabled = groupBox.Checked;
            // int.Parse relies on ValidateForm having accepted the text first.
            setting.Value = int.Parse(textBox.Text);
        }

        /// <summary>
        /// "0" and "15" pass, while "-1", "" and "1.5" fail.
        /// </summary>
        static bool IsUnsignedIntNumber(string value)
        {
            int intValue;
            return int.TryParse(value, out intValue) && intValue >= 0;
        }

        #region DisplayItems

        /// <summary>
        /// Before the selection moves, the item being left is written back so its edits are kept. A
        /// null selection is ignored, and currentDisplayItem keeps pointing at the old item.
        /// </summary>
        void elementsListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (elementsListBox.SelectedItem == null) return;

            if (currentDisplayItem != null)
            {
                SaveDisplayItem(currentDisplayItem);
            }

            currentDisplayItem = (DisplayItem)elementsListBox.SelectedItem;

            foreColorLabel.Enabled = currentDisplayItem.HasForeColor;
            customForeColorButton.Enabled = currentDisplayItem.HasForeColor;
            foreColorComboBox.Enabled = currentDisplayItem.HasForeColor;
            // The default color and its representation are set before Color, so the combo can show
            // the default entry for the item's current color.
            foreColorComboBox.DefaultColor = currentDisplayItem.DefaultForeColorBase;
            foreColorComboBox.DefaultColorRepr = currentDisplayItem.DefaultForeColorRepr;
            foreColorComboBox.Color = currentDisplayItem.ForeColor;

            backColorLabel.Enabled = currentDisplayItem.HasBackColor;
            customBackColorButton.Enabled = currentDisplayItem.HasBackColor;
            backColorComboBox.Enabled = currentDisplayItem.HasBackColor;
            backColorComboBox.DefaultColor = currentDisplayItem.DefaultBackColorBase;
            backColorComboBox.DefaultColorRepr = currentDisplayItem.DefaultBackColorRepr;
            backColorComboBox.Color = currentDisplayItem.BackColor;

            fontGroupBox.Enabled = currentDisplayItem.HasFont;

            // When the item has no font, the check boxes keep their previous states but sit inside
            // a disabled group.
            if (fontGroupBox.Enabled)
            {
                boldCheckBox.CheckState = BoolToCheckState(currentDisplayItem.Bold);
                italicCheckBox.CheckState = BoolToCheckState(currentDisplayItem.Italic);
                underlineCheckBox.CheckState = BoolToCheckState(currentDisplayItem.Underline);
            }

        }

        /// <summary>
        /// Both colors are written back even when the item lacks a fore or back color, because
        /// those combos are only disabled, not cleared. The font flags are written only for items
        /// that have a font.
        /// </summary>
        void SaveDisplayItem(DisplayItem displayItem)
        {
            displayItem.BackColor = backColorComboBox.Color;
            displayItem.ForeColor = foreColorComboBox.Color;
            if (displayItem.HasFont)
            {
                displayItem.Bold = CheckedStateToBool(boldCheckBox.CheckState);
                displayItem.Italic = CheckedStateToBool(italicCheckBox.CheckState);
                displayItem.Underline = CheckedStateToBool(underlineCheckBox.CheckState);
            }
        }

        /// <summary>
        /// The tri-state check box maps to a nullable bool: Indeterminate, or any other state,
        /// gives null.
        /// </summary>
        bool? CheckedStateToBool(CheckState state)
        {
            switch (state)
            {
                case CheckState.Unchecked:
                    return false;

                case CheckState.Checked:
                    return true;

                default:
                    return null;
            }
        }

        /// <summary>
        /// This is the inverse of CheckedStateToBool, so a null flag shows as an indeterminate
        /// check box.
        /// </summary>
        CheckState BoolToCheckState(bool? value)
        {
            if (value == null)
                return CheckState.Indeterminate;
            else if (!(bool)value)
                return CheckState.Unchecked;
            else
                return CheckState.Checked;
        }

        /// <summary>
        /// The dialog opens on the combo's current color, and the combo only changes if the user
        /// confirms with OK.
        /// </summary>
        void customForeColorButton_Click(object sender, EventArgs e)
        {
            colorDialog.Color = foreColorComboBox.Color;
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                foreColorComboBox.Color = colorDialog.Color;
            }
        }

        void customBackColorButton_Click(object sender, EventArgs e)
        {
            colorDialog.Color = backColorComboBox.Color;
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                backColorComboBox.Color = colorDialog.Color;
            }
        }

        void useDefaultsButton_Click(object sender, EventArgs e)
        {
            ResetColorSettingsToDefault();
        }

        /// <summary>
        /// Every item in the list is reset. Only the selected item's color combos are refreshed on
        /// screen. Its font check boxes keep their current states, so they are written back on the
        /// next save or selection change.
        /// </summary>
        private void ResetColorSettingsToDefault()
        {
            object selectedItem = elementsListBox.SelectedItem;

            foreach (DisplayItem item in elementsListBox.Items)
            {
                item.ResetSettings();
                if (item == selectedItem)
                {
                    backColorComboBox.Color = item.BackColor;
                    foreColorComboBox.Color = item.ForeColor;
                }
            }
        }

        #endregion

        #region Mouse actions

        /// <summary>
        /// Clicks and the list box items are kept in the same order, so one index removes the
        /// matching entry from both.
        /// </summary>
        void removeMouseClickButton_Click(object sender, EventArgs e)
        {
            if (currentMouseActionItem == null || mouseClicksListBox.SelectedIndex == -1) return;

            int index = mouseClicksListBox.SelectedIndex;
            currentMouseActionItem.Clicks.RemoveAt(index);
            mouseClicksListBox.Items.RemoveAt(index);
        }

        void mouseActionsListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the action rebuilds the click list from the chosen item's Clicks. With
            // nothing selected the list is left empty.
            currentMouseActionItem = (mouseActionsListBox.SelectedIndex == -1) ?
                null : (MouseActionItem)mouseActionsListBox.Items[mouseActionsListBox.SelectedIndex];

            mouseClicksListBox.Items.Clear();
            if (currentMouseActionItem != null)
            {
                foreach (MouseActionItemDetail itemDetail in currentMouseActionItem.Clicks)
                {
                    mouseClicksListBox.Items.Add(itemDetail);
                }
            }

            // No item is selected right after the rebuild, so this disables the remove button
            // until a click is picked.
            removeMouseClickButton.Enabled = (mouseClicksListBox.SelectedIndex != -1);
        }

        void mouseClicksListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            removeMouseClickButton.Enabled = (mouseClicksListBox.SelectedIndex != -1);
        }

        /// <summary>
        /// Fires once the system double-click time has passed with no double click, so the single
        /// click saved by the MouseClick handler is recorded. The timer is stopped first so it
        /// cannot fire again.
        /// </summary>
        void doubleClickTimer_Tick(object sender, EventArgs e)
        {
            doubleClickTimer.Stop();

            MouseActionItemDetail clickItem = savedClick;
            savedClick = null;

            // The Contains check keeps the same click from being added twice.
            if (!currentMouseActionItem.Clicks.Contains(clickItem))
            {
                currentMouseActionItem.Clicks.Add(clickItem);
                mouseClicksListBox.Items.Add(clickItem);
            }
        }

        void clickSensorLabel_MouseClick(object sender, MouseEventArgs e)
        {
            if (currentMouseActionItem == null) return;
            // The first argument is false here and true in the double-click handler.
            MouseActionItemDetail clickItem = new MouseActionItemDetail(false, ModifierKeys, e.Button);

            // For actions that allow double clicks, the single click is only held in savedClick.
            // If no double click stops the timer within the system double-click time, the tick
            // handler adds it.
            if (currentMouseActionItem.AllowDoubleClick)
            {
                //Start timer for double click recognition scenario
                doubleClickTimer.Interval = SystemInformation.DoubleClickTime;
                doubleClickTimer.Start();
                savedClick = clickItem;
            }
            else if (!currentMouseActionItem.Clicks.Contains(clickItem))
            {
                currentMouseActionItem.Clicks.Add(clickItem);
                mouseClicksListBox.Items.Add(clickItem);
            }
        }

        /// <summary>
        /// Stopping the timer drops the single click held in savedClick, so a double click is
        /// stored as one double-click entry instead of a single click followed by a double click.
        /// </summary>
        void clickSensorLabel_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (currentMouseActionItem == null) return;

            doubleClickTimer.Stop();

            MouseActionItemDetail clickItem = new MouseActionItemDetail(true, ModifierKeys, e.Button);
            if (!currentMouseActionItem.Clicks.Contains(clickItem))
            {
                currentMouseActionItem.Clicks.Add(clickItem);
                mouseClicksListBox.Items.Add(clickItem);
            }
        }

        #endregion

        /// <summary>
        /// If tempSettings has no conflict list, the grid keeps its current source. Otherwise each
        /// ConflictValue is wrapped in a NamedConflictValue for display. okButton_Click casts this
        /// list back and converts it to ConflictValue again.
        /// </summary>
        private void LoadPossibleConflicts()
        {
            if (null == tempSettings.ClosedDayPossibleConflicts)
                return;

            ConflictValue[] conflictValues = tempSettings.ClosedDayPossibleConflicts.ToArray();
            var namedConflictValues = new System.Collections.Generic.List<NamedConflictValue>();

            foreach (ConflictValue conflictValue in conflictValues)
            {
                namedConflictValues.Add(new NamedConflictValue(conflictValue.Conflict, conflictValue.Checked));
            }
            dataGridPossibleConflicts.DataSource = new System.Collections.Generic.List<NamedConflictValue>(namedConflictValues);

        }

        /// <summary>
        /// The folder browser opens on the current log path. Cancelling, or picking a path that
        /// does not exist, leaves the text box unchanged, and a missing path also shows an error.
        /// </summary>
        void SetLogPathBtn_Click(object sender, EventArgs e)
        {
            FolderBrowser.SelectedPath = CacheBookPath.Text;

            if (DialogResult.OK != FolderBrowser.ShowDialog())
                return;

            if (!Directory.Exists(FolderBrowser.SelectedPath))
            {
                MessageBox.Show(string.Format(Resources.Str_PathIsNotExist, FolderBrowser.SelectedPath),
                                Resources.Str_Error,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                return;
            }
            CacheBookPath.Text = FolderBrowser.SelectedPath;
        }

        /// <summary>
        /// The pressed key with its modifiers, for example Ctrl+S as Keys.Control | Keys.S, is
        /// stored as an int in the shortcut bound to the current row. The row is then invalidated
        /// so it repaints with the new code. A missing row or unbound item is ignored.
        /// </summary>
        void KeyboardEdit_OnKeyDown(object sender, KeyEventArgs e)
        {
            var table = (DataGridView)sender;

            if (table == null)
                return;

            var row = table.CurrentRow;

            if (row == null)
                return;

            MpShortcut shortcut = (MpShortcut)row.DataBoundItem;

            if (shortcut == null)
                return;

            shortcut.ShortCutCode = (int)e.KeyData;
            table.InvalidateRow(row.Index);
        }

        /// <summary>
        /// A null selection is ignored. Otherwise the region presets are refilled for the chosen
        /// network.
        /// </summary>
        private void OnNetworkChanged(object sender, EventArgs e)
        {
            object selectedIndex = NetworksList.SelectedItem;
            if (selectedIndex == null) return;

            Network selectedNetwork = (Network)selectedIndex;
            FillPresets(selectedNetwork);
        }
    }
}

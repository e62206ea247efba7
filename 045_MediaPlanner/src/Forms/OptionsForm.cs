/*
 * Edits a MediaPlannerControl's settings in a dialog whose pages are chosen from a list view
 * beside a tab control. On load, every value is copied from the component's settings into the
 * controls. Colors, trailer styles and mouse clicks go into a separate tempSettings object
 * instead, and the display and mouse items bind to that object by property name. The tab control
 * holds one page at a time: ActivateTabs moves the allowed pages into optionsListView, and
 * OnOptionsChanged swaps in the page of the selected item. Spot types are written back through the
 * component's DataAccessor by SaveSpotTypesList, and report templates switch between an XSLT
 * editor and an external processor choice.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using CommonUtils;
using D3API;
using Solrovan;
using Solrovan.Sys;
using MediaPlanner.ObjectModel;
using MediaPlanner.Utilities;
using storm.controls;
using MediaPlanner.ReportProcessors.Managers;
using Wintellect.PowerCollections;

namespace MediaPlanner.Forms
{
	public partial class OptionsForm : Form
	{
		/// <summary>
		/// The control whose Settings, DataAccessor and permission check the form uses; it is set
		/// once, in the constructor.
		/// </summary>
		private readonly MediaPlannerControl component;
		/// <summary>
		/// The component's live settings object, which OptionsForm_Load reads every initial value
		/// from.
		/// </summary>
		private readonly MediaPlannerComponentSettings settings;
		/// <summary>
		/// Created in OptionsForm_Load and given only the color, style, click and related values
		/// copied from settings; the display items and mouse items bind to this object, not to
		/// settings, so edits on those pages land here.
		/// </summary>
		private MediaPlannerComponentSettings tempSettings;
		/// <summary>
		/// Decides which pages ActivateTabs lists and whether OptionsForm_Load fills the networks
		/// list and the regions tree.
		/// </summary>
		private readonly OptionType CurrentOption;
		private BindingList<ReportTemplate> reportTemplates;
		/// <summary>
		/// The template whose active application the processor combo boxes show and change; while
		/// it is null, both SelectionChangeCommitted handlers return at once.
		/// </summary>
		private ReportTemplate curReportTemplate;
		private DisplayItem currentDisplayItem;
		private MouseActionItem currentMouseActionItem;
		private MouseActionItemDetail savedClick;
		/// <summary>
		/// Maps each integer setting that has an on/off switch to its checkable group box and the
		/// text box holding its number; keys are the Setting objects themselves, added once in
		/// OptionsForm_Load.
		/// </summary>
		private readonly Dictionary<Setting<int>, Pair<CheckableGroupBox, TextBox>> settingsBindings = new Dictionary<Setting<int>, Pair<CheckableGroupBox, TextBox>>();
		/// <summary>
		/// Attribute details per media type, rebuilt by LoadAttributes; only the RADIO list is
		/// bound to the grid there.
		/// </summary>
		private readonly Dictionary<MediaType, List<PhonogramAttributeInfo>> attributesInfo = new Dictionary<MediaType, List<PhonogramAttributeInfo>>();
		/// <summary>
		/// Filled on load with what Clone returns for each of settings.RegionItems; it stays empty
		/// when RegionItems is null.
		/// </summary>
		private List<RegionItem> PresetsList = new List<RegionItem>();
		/// <summary>
		/// Set in OptionsForm_Load before LoadServiceTimeBlock, which filters and extends the
		/// stored blocks by this list.
		/// </summary>
		private List<Network> Networks;
		/// <summary>
		/// The spot types as loaded from the DataAccessor; SaveSpotTypesList writes this list back,
		/// while the grid shows clones of its items.
		/// </summary>
		private List<SpotShowType> SpotShowTypesList;

		/// <summary>
		/// Edits the component's own settings; the option type chooses the pages (see ActivateTabs).
		/// </summary>
		public OptionsForm(MediaPlannerControl component, OptionType optionType)
		{
			this.component = component;
			this.settings = component.Settings;
			this.CurrentOption = optionType;
			// The controls exist only after InitializeComponent, so the combo box set-up below has
			// to follow it.
			this.InitializeComponent();
			// The saved position is read back by SelectedIndex, so the list holds every placement
			// in the order of its values.
			this.DefaultSpotPositionsComboBox.ValueMember = "Key";
			this.DefaultSpotPositionsComboBox.DisplayMember = "Value";
			// Distinct drops an entry when two enum names share one value, so each value appears
			// once; each entry's key is the enum value and its text is the name, and the
			// SelectedValue assigned in OptionsForm_Load is matched against the key.
			this.DefaultSpotPositionsComboBox.DataSource = Enum.GetValues(typeof(TrailerPlacementMethod)).Cast<TrailerPlacementMethod>().Distinct()
				.Select(x => new KeyValuePair<TrailerPlacementMethod, string>(x, x.ToString())).ToList();
		}

		private void OptionsForm_Load(object sender, EventArgs e)
		{
			// The page list is built before any values are loaded, so the first allowed page is
			// already showing while the controls are filled.
			this.ActivateTabs();
			// These two items must be in place before emptyPhLabelsList.SelectedIndex is set
			// further down, because that index is taken from a bool.
			this.emptyPhLabelsList.Items.Add(MediaPlanner.Properties.Resources.Str_TagsWithoutConflict);
			this.emptyPhLabelsList.Items.Add(MediaPlanner.Properties.Resources.Str_TagsWithinConflict);
			// BindingList wraps the list returned by GetReportTemplates, so rows added or removed
			// in the grid change that same list.
			this.reportTemplates = new BindingList<ReportTemplate>(this.component.DataAccessor.GetReportTemplates());
			this.reportTemplatesGrid.DataSource = this.reportTemplates;
			this.currencyNameTextBox.Text = this.settings.CurrencyName;
			// Any edit to the currency name clears the error mark on that box; the same pattern is
			// used for the duration and bill delay boxes below.
			this.currencyNameTextBox.TextChanged += delegate(object a, EventArgs b)
			{
				this.errorProvider.SetError(this.currencyNameTextBox, string.Empty);
			};
			this.voiceRepeatCheckBox.Checked = this.settings.VoiceRepeatCheck.Enabled;
			// Enum values are used directly as list indexes, so each of these lists must hold its
			// items in the order of the enum's numeric values, starting at 0.
			this.severalSpotsInBlockList.SelectedIndex = (int)this.settings.SeveralSpotsInBlock;
			// Convert.ToInt32 turns false into 0 and true into 1, picking the first or second item
			// added above.
			this.emptyPhLabelsList.SelectedIndex = Convert.ToInt32(this.settings.PhLabelsExists);
			this.useStaticSpotsInBlock.Checked = this.settings.UseStaticSpotsInBlockCheck;
			this.simplifiedStateControlСheckBox.Checked = this.settings.SimplifiedMediaPlanStateCheck;
			this.simplifiedModeControlСheckBox.Checked = this.settings.SimplifiedMediaPlanModeCheck;
			this.HideIgniredMediaPlansCheckBox.Checked = this.settings.HideIgnoredMediaPlans;
			this.disableEqualsMpNameСheckBox.Checked = this.settings.DisableEqualsMediaPlanNameCheck;
			this.oneClientConflictCheck.Checked = this.settings.OneClientConflictCheck;
			this.disallowAddSpotToOverflowBlockCheck.Checked = this.settings.DisallowAddSpotToOverflowBlock;
			this.disallowChangeStateToReservedWithOverflowBlockCheck.Checked = this.settings.DisallowChangeStateToReservedWithOverflowBlock;
			this.controlBlockPhBroadcastsList.SelectedIndex = (int)this.settings.PhonogramBroadcastNotEqualsToBlockBroadcast;
			this.controlBlocWithoutBroadcastList.SelectedIndex = (int)this.settings.PhWithBroadcastInBlockWithoutBroadcast;
			this.controlPhWithoutBroadcastList.SelectedIndex = (int)this.settings.PhWithoutBroadcastInBlockWithBroadcast;
			this.checkSpotsPositionsList.SelectedIndex = (int)this.settings.SpotsWithSamePositions;
			this.EnableLogWriter.Checked = this.settings.LogbookEnableCheck;
			this.CacheBookPath.Text = this.settings.LogbookPath;
			this.vatEnableCheckBox.Checked = this.settings.VatEnabled;
			// The VAT amount box is editable only while VAT is on.
			this.vatValueTextBox.Enabled = this.settings.VatEnabled;
			this.vatValueTextBox.Text = this.settings.VatValue.ToString();
			// The stored precision is itself the list index, so for example a precision of 2
			// selects the third item.
			this.roundPrecissionComboBox.SelectedIndex = this.settings.RoundPrecission;
			this.roundTypePrecissionComboBox.SelectedIndex = (int)this.settings.PrecissionType;
			// A fresh settings object gets copies of the display-related values only; everything
			// bound to it below starts from the stored values but writes into tempSettings.
			this.tempSettings = new MediaPlannerComponentSettings();
			this.tempSettings.FullCellColor = this.settings.FullCellColor;
			this.tempSettings.FullCellOutlineColor = this.settings.FullCellOutlineColor;
			this.tempSettings.PartialCellColor = this.settings.PartialCellColor;
			this.tempSettings.EmptyCellColor = this.settings.EmptyCellColor;
			this.tempSettings.DisabledCellColor = this.settings.DisabledCellColor;
			this.tempSettings.ConflictColor = this.settings.ConflictColor;
			this.tempSettings.ConflictVerticalSectionColor = this.settings.ConflictVerticalSectionColor;
			this.tempSettings.ConflictVerticalSectionBackColor = this.settings.ConflictVerticalSectionBackColor;
			this.tempSettings.CommaColor = this.settings.CommaColor;
			this.tempSettings.ManagerVersionColor = this.settings.ManagerVersionColor;
			this.tempSettings.TrafficManagerVersionColor = this.settings.TrafficManagerVersionColor;
			this.tempSettings.DefaultTrailerStyle = this.settings.DefaultTrailerStyle;
			this.tempSettings.ReleasedTrailerStyle = this.settings.ReleasedTrailerStyle;
			this.tempSettings.NotReleasedTrailerStyle = this.settings.NotReleasedTrailerStyle;
			this.tempSettings.SetPhonogramReleasedClick = this.settings.SetPhonogramReleasedClick;
			this.tempSettings.SetPhonogramNotReleasedClick = this.settings.SetPhonogramNotReleasedClick;
			this.tempSettings.BonusReleaseStyle = this.settings.BonusReleaseStyle;
			this.tempSettings.UserAttributeSettings = this.settings.UserAttributeSettings;
			this.tempSettings.WeekendCellColor = this.settings.WeekendCellColor;
			this.tempSettings.ClosedDayCellColor = this.settings.ClosedDayCellColor;
			this.tempSettings.ClosedDayPossibleConflicts = this.settings.ClosedDayPossibleConflicts;
			this.tempSettings.MediaPlanSpotsInTimeStateStyle = this.settings.MediaPlanSpotsInTimeStateStyle;
			this.tempSettings.FirstInBlockCellColor = this.settings.FirstInBlockCellColor;
			this.tempSettings.SecondInBlockCellColor = this.settings.SecondInBlockCellColor;
			this.tempSettings.ThirdInBlockkCellColor = this.settings.ThirdInBlockkCellColor;
			this.tempSettings.LastInBlockCellColor = this.settings.LastInBlockCellColor;
			this.tempSettings.MediaPlanDefaultPeriodView = this.settings.MediaPlanDefaultPeriodView;
			// Presets are rebuilt from clones only when RegionItems exists; Clear keeps a repeat
			// load from stacking items.
			if (this.settings.RegionItems != null)
			{
				this.PresetsList.Clear();
				foreach (RegionItem regionItem in this.settings.RegionItems.ToArray())
				{
					this.PresetsList.Add((RegionItem)regionItem.Clone());
				}
			}
			// Each checkbox reflects one status entry in the read-only and balance dictionaries of
			// the settings.
			this.ApprovedForReadingCheckBox.Checked = this.settings.MediaPlanReadOnlyStatuses[MediaPlanStatus.Approved];
			this.BlockedForReadingCheckBox.Checked = this.settings.MediaPlanReadOnlyStatuses[MediaPlanStatus.Blocked];
			this.ReservedForReadingCheckBox.Checked = this.settings.MediaPlanReadOnlyStatuses[MediaPlanStatus.Reserved];
			this.OnAirForReadingCheckBox.Checked = this.settings.MediaPlanReadOnlyStatuses[MediaPlanStatus.OnAir];
			this.NoneForBalanceCheckBox.Checked = this.settings.MediaPlanCalculateBalanceStatuses[MediaPlanStatus.None];
			this.AgreedForBalanceCheckBox.Checked = this.settings.MediaPlanCalculateBalanceStatuses[MediaPlanStatus.Agreed];
			this.ApprovedForBalanceCheckBox.Checked = this.settings.MediaPlanCalculateBalanceStatuses[MediaPlanStatus.Approved];
			this.ReservedForBalanceCheckBox.Checked = this.settings.MediaPlanCalculateBalanceStatuses[MediaPlanStatus.Reserved];
			this.OnAirForBalanceCheckBox.Checked = this.settings.MediaPlanCalculateBalanceStatuses[MediaPlanStatus.OnAir];
			this.BlockedForBalanceCheckBox.Checked = this.settings.MediaPlanCalculateBalanceStatuses[MediaPlanStatus.Blocked];
			this.ClosedForBalanceCheckBox.Checked = this.settings.MediaPlanCalculateBalanceStatuses[MediaPlanStatus.Closed];
			// Each display item gets a caption, the tempSettings property its colors are bound to
			// by name, the default it can reset to, and flags for which of its two colors can be
			// edited. The property name strings must match tempSettings exactly, including
			// ThirdInBlockkCellColor. Items appear in the list in the order they are added here.
			StdDisplayItem stdDisplayItem = new StdDisplayItem();
			stdDisplayItem.Name = MediaPlanner.Properties.Resources.Str_DisplayItem_FullCellColor;
			stdDisplayItem.BindBackColor(this.tempSettings, "FullCellColor");
			stdDisplayItem.DefaultBackColor = this.settings.DefaultFullCellColor;
			stdDisplayItem.BindForeColor(this.tempSettings, "FullCellOutlineColor");
			stdDisplayItem.DefaultForeColor = this.settings.DefaultFullCellOutlineColor;
			this.elementsListBox.Items.Add(stdDisplayItem);
			stdDisplayItem = new StdDisplayItem();
			stdDisplayItem.Name = MediaPlanner.Properties.Resources.Str_DisplayItem_PartialCellColor;
			stdDisplayItem.ForeColorEnabled = false;
			stdDisplayItem.BindBackColor(this.tempSettings, "PartialCellColor");
			stdDisplayItem.DefaultBackColor = this.settings.DefaultPartialCellColor;
			this.elementsListBox.Items.Add(stdDisplayItem);
			stdDisplayItem = new StdDisplayItem();
			stdDisplayItem.Name = MediaPlanner.Properties.Resources.Str_DisplayItem_EmptyCellColor;
			stdDisplayItem.ForeColorEnabled = false;
			stdDisplayItem.BindBackColor(this.tempSettings, "EmptyCellColor");
			stdDisplayItem.DefaultBackColor = this.settings.DefaultEmptyCellColor;
			this.elementsListBox.Items.Add(stdDisplayItem);
			stdDisplayItem = new StdDisplayItem();
			stdDisplayItem.Name = MediaPlanner.Properties.Resources.Str_DisplayItem_DisabledCellColor;
			stdDisplayItem.ForeColorEnabled = false;
			stdDisplayItem.BindBackColor(this.tempSettings, "DisabledCellColor");
			stdDisplayItem.DefaultBackColor = this.settings.DefaultDisabledCellColor;
			this.elementsListBox.Items.Add(stdDisplayItem);
			stdDisplayItem = new StdDisplayItem();
			stdDisplayItem.Name = MediaPlanner.Properties.Resources.Str_WeekendStyle;
			stdDisplayItem.ForeColorEnabled = false;
			stdDisplayItem.BindBackColor(this.tempSettings, "WeekendCellColor");
			stdDisplayItem.DefaultBackColor = this.settings.DefaultWeekendCellColor;
			this.elementsListBox.Items.Add(stdDisplayItem);
			stdDisplayItem = new StdDisplayItem();
			stdDisplayItem.Name = MediaPlanner.Properties.Resources.Str_DisplayItem__ClosedDayCellColor;
			stdDisplayItem.ForeColorEnabled = false;
			stdDisplayItem.BindBackColor(this.tempSettings, "ClosedDayCellColor");
			stdDisplayItem.DefaultBackColor = this.settings.DefaultClosedDayCellColor;
			this.elementsListBox.Items.Add(stdDisplayItem);
			stdDisplayItem = new StdDisplayItem();
			stdDisplayItem.Name = MediaPlanner.Properties.Resources.Str_DisplayItem_ConflictColor;
			stdDisplayItem.BackColorEnabled = false;
			stdDisplayItem.BindForeColor(this.tempSettings, "ConflictColor");
			stdDisplayItem.DefaultForeColor = this.settings.DefaultConflictColor;
			this.elementsListBox.Items.Add(stdDisplayItem);
			stdDisplayItem = new StdDisplayItem();
			stdDisplayItem.Name = MediaPlanner.Properties.Resources.Str_VerticalConflict;
			stdDisplayItem.BindForeColor(this.tempSettings, "ConflictVerticalSectionColor");
			stdDisplayItem.DefaultForeColor = this.settings.DefaultConflictVerticalSelectionColor;
			stdDisplayItem.BindBackColor(this.tempSettings, "ConflictVerticalSectionBackColor");
			stdDisplayItem.DefaultBackColor = this.settings.DefaultConflictVerticalSelectionBackColor;
			this.elementsListBox.Items.Add(stdDisplayItem);
			stdDisplayItem = new StdDisplayItem();
			stdDisplayItem.Name = MediaPlanner.Properties.Resources.Str_DisplayItem_CommaColor;
			stdDisplayItem.BackColorEnabled = false;
			stdDisplayItem.BindForeColor(this.tempSettings, "CommaColor");
			stdDisplayItem.DefaultForeColor = this.settings.DefaultCommaColor;
			this.elementsListBox.Items.Add(stdDisplayItem);
			stdDisplayItem = new StdDisplayItem();
			stdDisplayItem.BackColorEnabled = false;
			stdDisplayItem.Name = MediaPlanner.Properties.Resources.Str_DisplayItem_ManagerVersionColor;
			stdDisplayItem.BindForeColor(this.tempSettings, "ManagerVersionColor");
			stdDisplayItem.DefaultForeColor = this.settings.DefaultManagerVersionColor;
			this.elementsListBox.Items.Add(stdDisplayItem);
			stdDisplayItem = new StdDisplayItem();
			stdDisplayItem.Name = MediaPlanner.Properties.Resources.Str_DisplayItem_TrafficManagerVersionColor;
			stdDisplayItem.BackColorEnabled = false;
			stdDisplayItem.BindForeColor(this.tempSettings, "TrafficManagerVersionColor");
			stdDisplayItem.DefaultForeColor = this.settings.DefaultTrafficManagerVersionColor;
			this.elementsListBox.Items.Add(stdDisplayItem);
			// Trailer items bind a whole trailer style rather than separate fore and back colors,
			// with their own default style.
			TrailerDisplayItem trailerDisplayItem = new TrailerDisplayItem();
			trailerDisplayItem.Name = MediaPlanner.Properties.Resources.Str_ReleasedTrailerStyle;
			trailerDisplayItem.BindToProperty(this.tempSettings, "ReleasedTrailerStyle");
			trailerDisplayItem.DefaultTrailerStyle = this.settings.DefaultReleasedTrailerStyle;
			this.elementsListBox.Items.Add(trailerDisplayItem);
			trailerDisplayItem = new TrailerDisplayItem();
			trailerDisplayItem.Name = MediaPlanner.Properties.Resources.Str_NotReleasedTrailerStyle;
			trailerDisplayItem.BindToProperty(this.tempSettings, "NotReleasedTrailerStyle");
			trailerDisplayItem.DefaultTrailerStyle = this.settings.DefaultNotReleasedTrailerStyle;
			this.elementsListBox.Items.Add(trailerDisplayItem);
			trailerDisplayItem = new TrailerDisplayItem();
			trailerDisplayItem.Name = MediaPlanner.Properties.Resources.Str_BonusReleaseStyle;
			trailerDisplayItem.BindToProperty(this.tempSettings, "BonusReleaseStyle");
			trailerDisplayItem.DefaultTrailerStyle = this.settings.DefaultBonusReleaseStyle;
			this.elementsListBox.Items.Add(trailerDisplayItem);
			trailerDisplayItem = new TrailerDisplayItem();
			trailerDisplayItem.Name = MediaPlanner.Properties.Resources.Str_MediaPlanSpotsInTimeStateStyle;
			trailerDisplayItem.BindToProperty(this.tempSettings, "MediaPlanSpotsInTimeStateStyle");
			trailerDisplayItem.DefaultTrailerStyle = this.settings.DefaultMediaPlanSpotsInTimeStateStyle;
			this.elementsListBox.Items.Add(trailerDisplayItem);
			stdDisplayItem = new StdDisplayItem();
			stdDisplayItem.Name = MediaPlanner.Properties.Resources.Str_FirstInBlock;
			stdDisplayItem.ForeColorEnabled = false;
			stdDisplayItem.BindBackColor(this.tempSettings, "FirstInBlockCellColor");
			stdDisplayItem.DefaultBackColor = this.settings.DefaultFirstInBlockCellColor;
			this.elementsListBox.Items.Add(stdDisplayItem);
			stdDisplayItem = new StdDisplayItem();
			stdDisplayItem.Name = MediaPlanner.Properties.Resources.Str_SecondInBlock;
			stdDisplayItem.ForeColorEnabled = false;
			stdDisplayItem.BindBackColor(this.tempSettings, "SecondInBlockCellColor");
			stdDisplayItem.DefaultBackColor = this.settings.DefaultSecondInBlockCellColor;
			this.elementsListBox.Items.Add(stdDisplayItem);
			stdDisplayItem = new StdDisplayItem();
			stdDisplayItem.Name = MediaPlanner.Properties.Resources.Str_ThirdInBlock;
			stdDisplayItem.ForeColorEnabled = false;
			stdDisplayItem.BindBackColor(this.tempSettings, "ThirdInBlockkCellColor");
			stdDisplayItem.DefaultBackColor = this.settings.DefaultThirdInBlockkCellColor;
			this.elementsListBox.Items.Add(stdDisplayItem);
			stdDisplayItem = new StdDisplayItem();
			stdDisplayItem.Name = MediaPlanner.Properties.Resources.Str_LastInBlock;
			stdDisplayItem.ForeColorEnabled = false;
			stdDisplayItem.BindBackColor(this.tempSettings, "LastInBlockCellColor");
			stdDisplayItem.DefaultBackColor = this.settings.DefaultLastInBlockCellColor;
			this.elementsListBox.Items.Add(stdDisplayItem);
			// FillMouseItems binds to tempSettings, so it has to run after tempSettings is created
			// above.
			this.FillMouseItems();
			this.elementsListBox.DisplayMember = "Name";
			// Selecting index 0 shows the first color item; this needs the items added above.
			this.elementsListBox.SelectedIndex = 0;
			// Dictionary.Add throws if the same Setting object is added twice, so each of these
			// three settings must be a distinct object.
			this.settingsBindings.Add(this.settings.MinNonRepeatableInterval, new Pair<CheckableGroupBox, TextBox>(this.nonrepeatableIntervalCheckableGroupBox, this.nonrepeatableIntervalTextBox));
			this.settingsBindings.Add(this.settings.LengthOverflowCheck, new Pair<CheckableGroupBox, TextBox>(this.lengthControlOverflowCheckableGroupBox, this.lengthControlOverflowTextBox));
			this.settingsBindings.Add(this.settings.NotEmptyBlockOverflowLenghtCheck, new Pair<CheckableGroupBox, TextBox>(this.notEmptyBlockOverflowCheckableGroupBox, this.notEmptyBlockOverflowLenghtTextBox));
			foreach (Setting<int> setting in this.settingsBindings.Keys)
			{
				Pair<CheckableGroupBox, TextBox> pair = this.settingsBindings[setting];
				// Each setting's values are loaded into its group box and text box by
				// FillSettingGroupBox.
				OptionsForm.FillSettingGroupBox(setting, pair.First, pair.Second);
				// pair is declared inside the loop body, so each handler clears the error mark on
				// its own text box.
				pair.Second.TextChanged += delegate(object a, EventArgs b)
				{
					this.errorProvider.SetError(pair.Second, string.Empty);
				};
			}
			// The stored duration is divided by 1000 for display, so for example 30000 shows as
			// 30; the same holds for the next two durations.
			this.defaultPhonogramDuration.Text = (this.settings.DefaultPhonogramDuration / 1000).ToString();
			this.defaultPhonogramDuration.TextChanged += delegate(object a, EventArgs b)
			{
				this.errorProvider.SetError(this.defaultPhonogramDuration, string.Empty);
			};
			this.defaultDirectInclusionDurationTextBox.Text = (this.settings.DefaultDirectInclusionDuration / 1000).ToString();
			this.defaultDirectInclusionDurationTextBox.TextChanged += delegate(object a, EventArgs b)
			{
				this.errorProvider.SetError(this.defaultDirectInclusionDurationTextBox, string.Empty);
			};
			this.defaultDurationInnerPhonogramTextBox.Text = (this.settings.DefaultInnerPhonogramDuration / 1000).ToString();
			this.defaultDurationInnerPhonogramTextBox.TextChanged += delegate(object a, EventArgs b)
			{
				this.errorProvider.SetError(this.defaultDurationInnerPhonogramTextBox, string.Empty);
			};
			this.defaultPeridDelayForBillTextBox.Text = this.settings.DefaultPeridDelayForBill.ToString();
			this.defaultPeridDelayForBillTextBox.TextChanged += delegate(object a, EventArgs b)
			{
				this.errorProvider.SetError(this.defaultPeridDelayForBillTextBox, string.Empty);
			};
			// Without the confirm right, the general page controls, the template editing, the
			// color editing buttons and OK are all disabled, so the form can still be opened and
			// read.
			if (!this.component.CheckPermission(RIGHTS.FORM5_MEDIAPLAN_OPTIONS_CONFIRM, true))
			{
				foreach (Control control in this.generalOptionsTabPage.Controls)
				{
					control.Enabled = false;
				}
				this.reportTemplatesGrid.ReadOnly = true;
				this.xsltTemplateTextBox.ReadOnly = true;
				this.reportProcessorTypeComboBox.Enabled = false;
				this.selectedExternalProcessorComboBox.Enabled = false;
				foreach (Control editControl in new Control[]
				{
					this.pasteClipboardButton,
					this.foreColorComboBox,
					this.pasteFileButton,
					this.backColorComboBox,
					this.customBackColorButton,
					this.customForeColorButton,
					this.useDefaultsButton,
					this.okButton
				})
				{
					editControl.Enabled = false;
				}
			}
			this.LoadAttributes();
			this.LoadPossibleConflicts();
			this.LoadShortcuts();
			// The grid is bound to a new list holding the current logbook actions, not to
			// settings.LogbookActions itself.
			this.ActionsDataGrid.DataSource = new List<LogbookAction>(this.settings.LogbookActions.ToArray());
			// As above, the bool becomes index 0 or 1 of the spot view style list.
			this.SpotsViewStyleList.SelectedIndex = Convert.ToInt32(this.settings.AlphaIdentifierCheck);
			// A NumericUpDown throws ArgumentOutOfRangeException when Value falls outside its
			// Minimum and Maximum, so stored scales must lie within the designer's range.
			this.HorizontalGridScale.Value = Convert.ToDecimal(this.settings.HorizontalGridScaleValue);
			this.FillingProgressEnabled.Checked = this.settings.FillingProgressEnabled;
			this.FillingProgressScale.Value = Convert.ToDecimal(this.settings.FillingProgressScale);
			// The scale can be changed only while filling progress is switched on.
			this.FillingProgressScale.Enabled = this.FillingProgressEnabled.Checked;
			this.MediaplanPeriodBySpotsCheckBox.Checked = this.settings.MediaplanPeriodBySpotsPositions;
			// The counter is fetched through the component's settings and DataAccessor, and is
			// shown as text.
			int mediaPlanNameTemplateCounter = this.component.Settings.GetMediaPlanNameTemplateCounter(this.component.DataAccessor);
			this.MpTemplateCounterTextBox.Text = mediaPlanNameTemplateCounter.ToString();
			// A missing template is shown as the <USER_TEXT> placeholder.
			this.MpNameTemplateTextBox.Text = (this.settings.MpNameTemplate ?? "<USER_TEXT>");
			if (!string.IsNullOrEmpty(this.MpNameTemplateTextBox.Text))
			{
				// Putting the caret at the end makes placeholders inserted from the menu go after
				// the existing text.
				this.MpNameTemplateTextBox.SelectionStart = this.MpNameTemplateTextBox.Text.Length;
			}
			this.BillAutoNameGenerateCheckBox.Checked = this.settings.BillNameAutoGenerate;
			this.ExtInfoForOccupationTimeCheckBox.Checked = this.settings.OccupationTimeExtendedInfo;
			// Networks and region presets are loaded only for the Common option; with no networks,
			// the tree keeps just the federal root node.
			if (this.CurrentOption == OptionType.Common)
			{
				List<Network> networks = this.component.DataAccessor.GetNetworks();
				this.NetworksList.DataSource = networks;
				this.NetworksList.ValueMember = "Id";
				this.NetworksList.DisplayMember = "Name";
				this.RegionsTreeView.Nodes.Clear();
				this.RegionsTreeView.Nodes.Add(MediaPlanner.Properties.Resources.Str_FederalSpot);
				if (networks.Count > 0)
				{
					this.FillPresets(networks[0]);
				}
			}
			this.LoadPaymentWaysList();
			// Networks is loaded for every option type, because LoadServiceTimeBlock on the next
			// line depends on it.
			this.Networks = this.component.DataAccessor.GetNetworks();
			this.LoadServiceTimeBlock();
			this.LoadSpotTypesList();
			this.ReportCatalogTextBox.Text = this.settings.ReportCatalog;
			this.openReportCheckBox.Checked = this.settings.AutoOpenReport;
			// Each radio button is checked only when the stored save type equals its value; any
			// other value leaves all three unchecked.
			this.createNewReportRadioButton.Checked = (this.settings.ReportSaveType == ReportSaveType.CreateNewReport);
			this.overrideReportRadioButton.Checked = (this.settings.ReportSaveType == ReportSaveType.OverrideReport);
			this.askReportRadioButton.Checked = (this.settings.ReportSaveType == ReportSaveType.SendQuestionReport);
			this.startCellAddressTextBox.Text = this.settings.ImportExcelStartCellAddress;
			this.selectSheetToImportCheckBox.Checked = this.settings.ImportExcelSelectSheet;
			// Matched against each entry's Key, which is the enum value set in the constructor.
			this.DefaultSpotPositionsComboBox.SelectedValue = this.settings.DefaultSpotPosition;
			// Run last, when curReportTemplate may still be null; the panels then follow whatever
			// the processor type combo box holds.
			this.InitAvailableProcessors();
		}

		private void ActivateTabs()
		{
			// These four pages are the ones shown for BillComponent; for Common they are hidden,
			// and for any other option type every page is listed.
			List<string> commonTabPages = new List<string>
			{
				"colorsPage",
				"mousePage",
				"keyboardPage",
				"reportSaveParamsPage"
			};
			foreach (TabPage tabPage in this.optionsTabControl.TabPages)
			{
				bool isCommonPage = commonTabPages.Contains(tabPage.Name);
				// A page is listed unless it is common and the option is Common, or it is not
				// common and the option is BillComponent. For example, with BillComponent only
				// colorsPage, mousePage, keyboardPage and reportSaveParamsPage are listed.
				if ((this.CurrentOption != OptionType.Common || !isCommonPage) && (this.CurrentOption != OptionType.BillComponent || isCommonPage))
				{
					ListViewItem pageItem = new ListViewItem(tabPage.Text)
					{
						Tag = tabPage
					};
					this.optionsListView.Items.Add(pageItem);
				}
			}
			// Every page is removed from the tab control, going backwards so that each removal
			// leaves the remaining indexes valid; the pages live on in the list items' Tag.
			for (int i = this.optionsTabControl.TabPages.Count - 1; i >= 0; i--)
			{
				this.optionsTabControl.TabPages.RemoveAt(i);
			}
			// Items[0] needs at least one page to have been listed.
			TabPage firstPage = (TabPage)this.optionsListView.Items[0].Tag;
			this.optionsTabControl.TabPages.Add(firstPage);
		}

		/// <summary>
		/// Marks as selected every list item whose text equals the page's text and deselects the
		/// rest; matching is by caption, not by page object.
		/// </summary>
		private void OverrideSelectTab(Control tab_page)
		{
			foreach (object item in this.optionsListView.Items)
			{
				ListViewItem listViewItem = (ListViewItem)item;
				listViewItem.Selected = (listViewItem.Text == tab_page.Text);
			}
		}

		private void OnOptionsChanged(object sender, EventArgs e)
		{
			// The page on show is taken out first, so the tab control holds at most the one page
			// added below.
			if (this.optionsTabControl.SelectedTab != null)
			{
				this.optionsTabControl.TabPages.Remove(this.optionsTabControl.SelectedTab);
			}
			// With nothing selected, the tab control is left empty until a new item is selected.
			if (this.optionsListView.SelectedItems.Count == 0)
			{
				return;
			}
			ListViewItem listViewItem = this.optionsListView.SelectedItems[0];
			TabPage tabPage = (TabPage)listViewItem.Tag;
			this.optionsTabControl.TabPages.Add(tabPage);
			this.optionsTabControl.SelectedTab = tabPage;
		}

		/// <summary>
		/// Загружаем аттрибуты всех сетей и СМИ
		/// </summary>
		private void LoadAttributes()
		{
			// Clearing first lets the method rebuild the dictionary from scratch each time it is
			// called.
			this.attributesInfo.Clear();
			Dictionary<MediaType, List<PhonogramAttribute>> allAttributes = this.component.DataAccessor.GetAllAttributes();
			foreach (KeyValuePair<MediaType, List<PhonogramAttribute>> kvp in allAttributes)
			{
				if (!this.attributesInfo.ContainsKey(kvp.Key))
				{
					this.attributesInfo.Add(kvp.Key, new List<PhonogramAttributeInfo>());
				}
				foreach (PhonogramAttribute attr in kvp.Value)
				{
					PhonogramAttributeInfo attrInfo = new PhonogramAttributeInfo(attr);
					if (this.component.Settings.UserAttributeSettings != null)
					{
						// The first user setting with the same attribute id overrides the three
						// conflict and grid flags; attributes without one keep the values set by
						// the PhonogramAttributeInfo constructor.
						UserAttributeSetting userAttributeSetting = this.component.Settings.UserAttributeSettings.FirstOrDefault((UserAttributeSetting x) => x.AttributeId == attr.Id);
						if (userAttributeSetting != null)
						{
							attrInfo.CheckConflicts = userAttributeSetting.CheckConflicts;
							attrInfo.DisallowConflicts = userAttributeSetting.DisallowConflicts;
							attrInfo.AdvertisingGridShowing = userAttributeSetting.AdvertisingGridShowing;
						}
					}
					this.attributesInfo[kvp.Key].Add(attrInfo);
				}
			}
			// The indexer throws KeyNotFoundException if GetAllAttributes returned no RADIO entry;
			// BindingList wraps the stored list, so grid edits change the same list kept in
			// attributesInfo.
			this.attrSource.DataSource = new BindingList<PhonogramAttributeInfo>(this.attributesInfo[MediaType.RADIO]);
		}

		private void LoadShortcuts()
		{
			// The grid is bound to a new list of the objects CreateCopy returns, not to
			// settings.ShortCuts.
			List<MpShortcut> storedShortcuts = new List<MpShortcut>(this.settings.ShortCuts.ToArray());
			List<MpShortcut> shortcutCopies = new List<MpShortcut>(storedShortcuts.Count);
			foreach (MpShortcut mpShortcut in storedShortcuts)
			{
				shortcutCopies.Add(mpShortcut.CreateCopy());
			}
			this.ShortcutsDataGrid.DataSource = shortcutCopies;
		}

		private void FillMouseItems()
		{
			// Each item binds to a click property on tempSettings by name, so these names must
			// match its properties exactly.
			MouseClickActionItem mouseClickActionItem = new MouseClickActionItem(MediaPlanner.Properties.Resources.Str_SetPhonogramReleased);
			mouseClickActionItem.BindToProperty(this.tempSettings, "SetPhonogramReleasedClick");
			this.mouseActionsListBox.Items.Add(mouseClickActionItem);
			mouseClickActionItem = new MouseClickActionItem(MediaPlanner.Properties.Resources.Str_SetPhonogramNotReleased);
			mouseClickActionItem.BindToProperty(this.tempSettings, "SetPhonogramNotReleasedClick");
			this.mouseActionsListBox.Items.Add(mouseClickActionItem);
		}

		private void LoadServiceTimeBlock()
		{
			// Stored blocks whose network is not in Networks are dropped, networks without a block
			// get a new one, and blocks that remain get the current network name. For example,
			// blocks for networks 1 and 3 with Networks holding 1 and 2 end up as block 1,
			// renamed, followed by a new block for 2.
			List<StaticBlock> staticBlocks = new List<StaticBlock>(this.settings.StaticSpotsInBlock.ToArray());
			staticBlocks.RemoveAll((StaticBlock statBlock) => !this.Networks.Exists((Network net) => statBlock.NetworkId == net.Id));
			using (List<Network>.Enumerator enumerator = this.Networks.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Network network = enumerator.Current;
					StaticBlock staticBlock = staticBlocks.Find((StaticBlock statBlock) => statBlock.NetworkId == network.Id);
					if (staticBlock == null)
					{
						staticBlocks.Add(new StaticBlock(network));
					}
					else
					{
						staticBlock.NetworkName = network.Name;
					}
				}
			}
			this.SheduleServiceDataGrid.DataSource = staticBlocks;
		}

		/// <summary>
		/// Загружаем список типов сообщений
		/// </summary>
		private void LoadSpotTypesList()
		{
			this.SpotShowTypesList = this.component.DataAccessor.GetSpotShowTypes();
			this.UpdateSpotTypesList(this.SpotShowTypesList);
		}

		/// <summary>
		/// Заполняет контроллер копиями типов сообщений, отсортированными по имени
		/// </summary>
		/// <param name="spotTypesList">Список типов сообщений</param>
		private void UpdateSpotTypesList(List<SpotShowType> spotTypesList)
		{
			// The grid gets clones sorted by Name in a sortable list, so sorting or editing in the
			// grid does not reorder SpotShowTypesList.
			List<SpotShowType> sortedCopies = (from x in spotTypesList
			select (SpotShowType)x.Clone()).OrderBy((SpotShowType x) => x.Name).ToList<SpotShowType>();
			IBindingList dataSource = new SortableBindingList<SpotShowType>(sortedCopies);
			this.SpotTypesDataGridView.DataSource = dataSource;
		}

		/// <summary>
		/// Сохраняет список типов сообщений
		/// </summary>
		private void SaveSpotTypesList()
		{
			// The stored list is read before anything is added, so the delete pass below only
			// considers types that existed before this save.
			List<SpotShowType> spotShowTypes = this.component.DataAccessor.GetSpotShowTypes();
			foreach (SpotShowType spotShowType in this.SpotShowTypesList)
			{
				// System types are skipped here and in the delete pass, so they are never added,
				// updated or removed.
				if (!spotShowType.SystemType)
				{
					// New types are added; every other non-system type is written back as an
					// update, whether changed or not.
					if (spotShowType.IsNew())
					{
						this.component.DataAccessor.AddSpotType(spotShowType);
					}
					else
					{
						this.component.DataAccessor.UpdateSpotType(spotShowType);
					}
				}
			}
			using (List<SpotShowType>.Enumerator enumerator = spotShowTypes.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					SpotShowType existingItem = enumerator.Current;
					// A stored non-system type is deleted when no entry in SpotShowTypesList has
					// its Id.
					if (!existingItem.SystemType && !this.SpotShowTypesList.Exists((SpotShowType x) => x.Id == existingItem.Id))
					{
						this.component.DataAccessor.DeleteSpotType(existingItem);
					}
				}
			}
			// The component gets the same list object that was just saved.
			this.component.SpotShowTypes = this.SpotShowTypesList;
		}

		private void pasteClipboardButton_Click(object sender, EventArgs e)
		{
			// Clipboard text, if any, is appended at the end of the current template box; nothing
			// happens when no box is current.
			if (Clipboard.ContainsText())
			{
				TextBox currentTemplateBox = this.GetCurrentTemplateBox();
				if (currentTemplateBox != null)
				{
					currentTemplateBox.AppendText(Clipboard.GetText());
				}
			}
		}

		private void pasteFileButton_Click(object sender, EventArgs e)
		{
			OpenFileDialog currentTemplateOpenFileDialog = this.GetCurrentTemplateOpenFileDialog();
			if (currentTemplateOpenFileDialog.ShowDialog() == DialogResult.OK)
			{
				TextBox currentTemplateBox = this.GetCurrentTemplateBox();
				if (currentTemplateBox != null)
				{
					XmlDocument xmlDocument = new XmlDocument();
					// With a null resolver, external resources referenced from the file are not
					// resolved while loading.
					xmlDocument.XmlResolver = null;
					xmlDocument.Load(currentTemplateOpenFileDialog.OpenFile());
					// The box is replaced with the whole document's markup as loaded, not appended
					// to.
					currentTemplateBox.Text = xmlDocument.InnerXml;
				}
			}
		}

		private void InitAvailableProcessors()
		{
			// Distinct drops repeated enum values, so each processor type is listed once.
			this.reportProcessorTypeComboBox.DataSource = Enum.GetValues(typeof(ReportProcessorType)).Cast<ReportProcessorType>().Distinct().ToList();
			this.selectedExternalProcessorComboBox.DataSource = ReportProcessorManager.Instance.GetAvailableProcessors();
			this.UpdateReportProcessorAreas();
		}

		private ReportProcessorType GetCurrentReportProcessorType()
		{
			object selectedItem = this.reportProcessorTypeComboBox.SelectedItem;
			// An empty selection counts as Xslt.
			return (selectedItem == null) ? ReportProcessorType.Xslt : (ReportProcessorType)selectedItem;
		}

		/// <summary>
		/// Shows the processor of the template being edited, with the XSLT editor or the choice of
		/// an external processor beneath it.
		/// </summary>
		private void UpdateReportProcessorAreas()
		{
			// When the template has an active application, both combo boxes are set from it first,
			// so the panel choice below reflects that template.
			ReportApplication application = (this.curReportTemplate == null) ? null : this.curReportTemplate.ActiveApplication;
			if (application != null)
			{
				this.reportProcessorTypeComboBox.SelectedItem = application.ProcessorType;
				this.selectedExternalProcessorComboBox.SelectedItem = application.ExternalReportProcessor;
			}
			// Exactly one panel is visible: the external processor panel for External, the XSLT
			// panel for any other type.
			bool external = this.GetCurrentReportProcessorType() == ReportProcessorType.External;
			this.xsltTemplatePanel.Visible = !external;
			this.externalProcessorPanel.Visible = external;
		}

		/// <summary>
		/// SelectionChangeCommitted fires only for a user change, so the selections made in
		/// UpdateReportProcessorAreas do not come back through this handler.
		/// </summary>
		private void reportProcessorTypeComboBox_SelectionChangeCommitted(object sender, EventArgs e)
		{
			if (this.curReportTemplate == null || this.curReportTemplate.ActiveApplication == null)
			{
				return;
			}
			// The new type is stored on the template's active application, and the panels are then
			// switched to match.
			this.curReportTemplate.ActiveApplication.ProcessorType = this.GetCurrentReportProcessorType();
			this.UpdateReportProcessorAreas();
		}

		private void selectedExternalProcessorComboBox_SelectionChangeCommitted(object sender, EventArgs e)
		{
			if (this.curReportTemplate == null || this.curReportTemplate.ActiveApplication == null)
			{
				return;
			}
			// The external processor list holds strings, as set up in InitAvailableProcessors, so
			// the cast reads the chosen name.
			this.curReportTemplate.ActiveApplication.ExternalReportProcessor = (string)this.selectedExternalProcessorComboBox.SelectedItem;
		}

		private void MpNameTemplateMenuItem_Click(object sender, EventArgs e)
		{
			// Each item carries its placeholder (MediaPlan.*_TEMPLATE) and puts it at the caret.
			this.MpNameTemplateTextBox.SelectedText = (string)((ToolStripItem)sender).Tag;
		}

		private void reportTemplatesGrid_CurrentCellChanged(object sender, EventArgs e)
		{
			// SaveTemplates runs while the XSLT box still holds the previous text, before it is
			// cleared and refilled for the new cell.
			this.SaveTemplates();
			this.xsltTemplateTextBox.Clear();
			this.FillTemplates();
		}
	}
}

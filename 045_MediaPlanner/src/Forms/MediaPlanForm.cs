/*
 * Provides the editing window for one media plan. The constructor checks its arguments, records
 * the plan's simplified starting status and forces view-only mode for plans marked to be ignored
 * by the planner; InitForm then binds controls to the plan, builds the grid's context menu, takes
 * an edit lock and starts a timer. UI work such as cost updates is queued in uiEvents and run on
 * each timer tick. Paste handlers refuse in view-only mode, then delegate to mediaGridHelper and
 * refresh the vertical view, spot count and cost.
 */
namespace MediaPlanner.Forms
{
    using Solrovan.Sys;
    using MediaPlanner.ObjectModel;
    using MediaPlanner.Properties;
    using MediaPlanner.Utilities;
    using storm.controls;
    using storm.controls.planningGrid;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    public partial class MediaPlanForm : Form, IMediaPlanEditor, IEditForm
    {
        private MediaGridView mediaGridView;
        /// <summary>
        /// Keyed by media plan status, so each status maps to at most one progress button.
        /// </summary>
        private readonly Dictionary<MediaPlanStatus, IProgressButton> statusButtons = new Dictionary<MediaPlanStatus, IProgressButton>();
        private DecrementTrailers decrementTrailes;
        private MediaGridHelper mediaGridHelper;
        private BindingSet<Phonogram> phonograms;
        private MediaPlannerControl component;
        private MediaPlan mediaPlan;
        private MediaPlanStatus initialStatus;
        private MediaPlanStatus currentStatus;
        private GridSettings gridSettings;
        /// <summary>
        /// Once InitForm starts it, this timer drains the uiEvents queue every 50 ms.
        /// </summary>
        private Timer updateUITimer = new Timer();
        private ArrangeLostPhonogramsForm phonogramArrangeForm = null;
        private ToolStripMenuItem CopySpots;
        private ToolStripMenuItem PasteWithAppend;
        private ToolStripMenuItem PasteWithRewrite;
        private LockEditor lockEditor;
        private ContentChecker contentChecker;
        /// <summary>
        /// Set by InitForm and by a lock error; while true, SpotsPaste shows a message and changes
        /// nothing.
        /// </summary>
        private bool viewonlyFlag;
        /// <summary>
        /// Shared queue of deferred UI work: the constructor registers UpdateCost, paste handlers
        /// push it, the content checker receives it, and the timer tick dispatches pending events.
        /// </summary>
        private UpdateUIEvents uiEvents = new UpdateUIEvents();
        private const string SettingsPath = "MediaPlanMainForm";
        private bool IsMediaPlanLoading;
        private CellLocation SelectionStart = CellLocation.Empty;
        private FormState formState;
        private ToolStripMenuItem DiscountMenuItem = new ToolStripMenuItem("Спотовые скидки");
        private DateTime _defaultMediaplanPeriaodBeginDate;
        private DateTime _defaultMediaplanPeriaodEndDate;
        private bool _ignoreBlockTypeCheckBoxes;
        private ToolTip CommentTooltip = new ToolTip();
        private TarifficationBySchedules tariffication;
        private int OldBonusedSpotsCount;
        private bool TariffScaleValuesContains;
        private bool objectsDisposed;

        /// <summary>
        /// Identifies this form instance: it is stamped on each context-menu shortcut copy and used
        /// when registering shortcut events with the component.
        /// </summary>
        private Guid ShortcutId = Guid.NewGuid();

        /// <summary>
        /// The control and plan are null-checked only after InitializeComponent has built the
        /// designer controls.
        /// </summary>
        public MediaPlanForm(MediaPlannerControl control, MediaPlan media_plan, bool viewonly)
        {
            InitializeComponent();

            if (control == null)
            {
                throw new ArgumentNullException("component");
            }

            if (media_plan == null)
            {
                throw new ArgumentNullException("mediaPlan");
            }

            importExcelButton.Enabled = MediaPlannerPluginLicenseChecker.HasImportExcelLicense;

            this.mediaPlan = media_plan;
            this.component = control;
            this.component.Settings.Changed += new EventHandler(Settings_Changed);
            this.initialStatus = this.GetSimplifiedMediaPlanStatus(mediaPlan.Status);
            // A plan flagged IgnoreByMediaPlaner is always opened view-only, whatever the caller
            // passed.
            viewonly |= media_plan.IgnoreByMediaPlaner;

            this.InitForm(viewonly);

            // Registered here so that UpdateCost events pushed later are dispatched to UpdateCost
            // when the timer drains the queue.
            this.uiEvents.RegisterFunction(UiEvents.UpdateCost, this.UpdateCost);
        }

        public MediaPlan MediaPlan
        {
            get { return this.mediaPlan; }
        }

        public bool IsFormClosed
        {
            get { return this.formState == FormState.Closed; }
        }

        /// <summary>
        /// Binds the plan's data to the controls and builds the context menu. It then picks
        /// read-only or editable state from the settings and the edit lock, starts the UI timer and
        /// registers the shortcuts.
        /// </summary>
        private void InitForm(bool viewonly)
        {
            // Any metadata change on the trailers binding restarts the phonogram content check.
            this.trailersSource.CurrencyManager.MetaDataChanged += new EventHandler(this.TrailersSource_MetaDataChanged);

            this.CreateTariffication();

            // A plan with no creator is assigned to the current user.
            if (this.mediaPlan.UserCreator == null)
            {
                this.mediaPlan.UserCreator = this.component.GetCurrentUser();
            }

            this.FillLocalizeVersionTypes();

            this.RefreshBindings();
            this.RefreshCovenantee();

            this.beginPeriodPicker.Value = this.mediaPlan.BeginDate;
            this.endPeriodPicker.Value = this.mediaPlan.EndDate;
            this.phonograms = new BindingSet<Phonogram>(this.mediaPlan.Phonograms);
            this.planningGrid.TrailerIndex = -1;
            this.planningGrid.UpdateGridSize(this.component.Settings.HorizontalGridScaleValue);
            this.trailersSource.DataSource = this.phonograms;
            // A generated name is used only when auto-generation is on and the plan is unsaved (Id
            // -1); the name box is then disabled so the generated name cannot be edited.
            this.mediaplanNameTextBox.Text = this.component.Settings.MediaplanNameAutoGenerate && this.mediaPlan.Id == -1 ? this.component.DataAccessor.GetNextMediaplanName() : this.mediaPlan.Name;

            this.mediaplanNameTextBox.Enabled = !this.component.Settings.MediaplanNameAutoGenerate;

            this.bonusCheckBox.Enabled = this.component.CheckPermission(RIGHTS.SW_MPLN_EDT_BNS_CST, true);
            this.commentEdit.Text = this.mediaPlan.Description;
            // The comment box is never edited in place; the full description is also shown as a
            // tooltip.
            commentEdit.ReadOnly = true;
            CommentTooltip.SetToolTip(commentEdit, mediaPlan.Description);

            this.FillLocalizePaymentWay();

            // Selects the payment type whose Name matches the plan's, stopping at the first match;
            // with no plan payment the loop selects nothing.
            for (int i = 0; i < this.paymentWay.Items.Count; i++)
            {
                var payment = (PaymentType)this.paymentWay.Items[i];

                if (this.mediaPlan.Payment != null && payment.Name == this.mediaPlan.Payment.Name)
                {
                    this.paymentWay.SelectedIndex = i;
                    break;
                }
            }

            // currentStatus keeps the plan's raw status, while initialStatus holds the simplified
            // one.
            this.currentStatus = this.mediaPlan.Status;
            this.InitStatuses();

            this.InitScrollBar();

            this.ApplyNewStatus();

            planningGrid.ContextMenu.Items.Clear();

            // The configured shortcuts are copied into a list before the menu is built from them.
            var shortCuts = new List<MpShortcut>(this.component.Settings.ShortCuts.ToArray());
            foreach (var shortCut in shortCuts)
            {
                // Only context-menu shortcuts become items. Each item's Tag holds a copy stamped
                // with ShortcutId, so clicks reach CallEvent with this form's id.
                if (DefaultShortcut.IsContextMenuShortCut(shortCut))
                {
                    // A separator is placed just before the paste-spot item.
                    if (shortCut.ShortCutType == ShortCutType.PasteSpot)
                    {
                        planningGrid.ContextMenu.Items.Add(new ToolStripSeparator());
                    }
                    var tsb = new ToolStripMenuItem(shortCut.Description);
                    tsb.Name = shortCut.ShortCutType.ToString();
                    tsb.ShortcutKeyDisplayString = shortCut.ShortCut;
                    MpShortcut copy = shortCut.CreateCopy();
                    copy.ShortCutObjectId = ShortcutId;
                    tsb.Tag = copy;
                    tsb.Click += new EventHandler(CallEvent);
                    // Shortcut types from SetBegin to SetFree inclusive go into a shared
                    // "Position" submenu; all others are added at the top level.
                    if ((shortCut.ShortCutType < ShortCutType.SetBegin) ||
                        (shortCut.ShortCutType > ShortCutType.SetFree))
                    {
                        planningGrid.ContextMenu.Items.Add(tsb);
                    }
                    else
                    {
                        var PositionMenuItemName = "Position";
                        // The string indexer returns null when no item has that name, so the
                        // submenu is created by the first positioning shortcut and reused by the
                        // rest.
                        ToolStripMenuItem gsubmenu = (ToolStripMenuItem)planningGrid.ContextMenu.Items[PositionMenuItemName];
                        if (gsubmenu == null)
                        {
                            gsubmenu = new ToolStripMenuItem(Properties.Resources.Str_SpotPositioning);
                            gsubmenu.Name = PositionMenuItemName;
                            planningGrid.ContextMenu.Items.Add(gsubmenu);
                        }
                        gsubmenu.DropDownItems.Add(tsb);
                    }
                }
            }

            // Fixed items follow the configured ones: discounts, a separator, copy, and a paste
            // submenu listing rewrite before append.
            planningGrid.ContextMenu.Items.Add(DiscountMenuItem);

            //Пункты контекстного меню для копирования/вставки выходов
            planningGrid.ContextMenu.Items.Add(new ToolStripSeparator());
            this.CopySpots = new ToolStripMenuItem(Properties.Resources.Str_Context_CopySpots);
            this.CopySpots.ShortcutKeyDisplayString = "Ctrl + C, Ctrl + Insert";
            this.CopySpots.Click += CopySpots_Click;
            planningGrid.ContextMenu.Items.Add(this.CopySpots);

            this.PasteWithAppend = new ToolStripMenuItem(Properties.Resources.Str_Context_PasteSpotsWithAppend);
            this.PasteWithAppend.Click += PasteWithAppend_Click;

            this.PasteWithRewrite = new ToolStripMenuItem(Properties.Resources.Str_Context_PasteSpotsWithRewrite);
            this.PasteWithRewrite.ShortcutKeyDisplayString = "Ctrl + V, Shift + Insert";
            this.PasteWithRewrite.Click += PasteWithRewrite_Click;

            var ToolStripMenuItemPaste = new ToolStripMenuItem(Properties.Resources.Str_Context_PasteSpots);
            ToolStripMenuItemPaste.Name = "Paste";
            ToolStripMenuItemPaste.DropDownItems.AddRange(new ToolStripItem[] { this.PasteWithRewrite, this.PasteWithAppend });
            planningGrid.ContextMenu.Items.Add(ToolStripMenuItemPaste);

            // The lock key joins name and id, e.g. plan "Spring" with Id 42 gives "Spring_42".
            this.lockEditor = new LockEditor(this.component, string.Format("{0}_{1}", this.mediaPlan.Name, this.mediaPlan.Id));
            this.lockEditor.OnError += this.lockEditor_OnError;
            // If the plan's status is marked read-only in the settings, no lock is tried and the
            // form opens view-only. Otherwise a new plan is not locked, and an existing plan falls
            // back to view-only when Lock fails. In both branches the edit-mode button is enabled
            // only while view-only.
            if (!this.component.Settings.MediaPlanReadOnlyStatuses[this.MediaPlan.Status])
            {
                if (!this.MediaPlan.IsNew() && !this.lockEditor.Lock())
                {
                    viewonly = true;
                }
                this.viewonlyFlag = viewonly;
                if (viewonly)
                {
                    this.SetReadOnlyState(true);
                }
                this.SetEditModeButton.Enabled = viewonly;
            }
            else
            {
                this.SetEditModeButton.Enabled = this.viewonlyFlag = true;
                this.SetReadOnlyState(true);
            }

            this.updateUITimer.Interval = 50;
            this.updateUITimer.Tick += this.updateUITimer_Tick;
            this.updateUITimer.Start();

            this.component.RegisterShortcutEvents(this.ShortcutId, this.CallEvent);

            // Apply starts disabled; SetReadOnlyState also always disables it.
            this.SetApplyButtonState(false);
            // The first entry, with an empty color, stands for no position link color; the four
            // block positions follow with colors from the settings.
            this.PositionLinkColorComboBox.AddColor("", Color.Empty, null);
            this.PositionLinkColorComboBox.AddColor(Properties.Resources.Str_FirstInBlockEx,
                    this.component.Settings.FirstInBlockCellColor, null);
            this.PositionLinkColorComboBox.AddColor(Properties.Resources.Str_SecondInBlockEx,
                    this.component.Settings.SecondInBlockCellColor, null);
            this.PositionLinkColorComboBox.AddColor(Properties.Resources.Str_ThirdInBlockEx,
                    this.component.Settings.ThirdInBlockkCellColor, null);
            this.PositionLinkColorComboBox.AddColor(Properties.Resources.Str_LastInBlockEx,
                    this.component.Settings.LastInBlockCellColor, null);
            this.PositionLinkColorComboBox.OnValueChanged += OnComboBoxColorSelectedValueChanged;

            this.FillPayersList();
            // The plan's organization is selected in the payers list only when it has one.
            if (mediaPlan.Organization != null)
            {
                payersList.SelectedItem = mediaPlan.Organization as object;
            }

            InitViewInterval();
            InitBroadCasts();
        }

        void TrailersSource_MetaDataChanged(object sender, EventArgs e)
        {
            this.CheckSpots();
        }

        /// <summary>
        /// The checker is created on first use. A running check is stopped before a new one starts
        /// on a snapshot list of the current phonograms.
        /// </summary>
        void CheckSpots()
        {
            if (this.contentChecker == null)
            {
                this.contentChecker = new ContentChecker(trailersGrid, uiEvents);
            }

            if (this.contentChecker.IsStarted)
            {
                this.contentChecker.StopCheck();
            }

            this.contentChecker.StartCheck(new List<Phonogram>(this.phonograms));
        }

        void FillLocalizeVersionTypes()
        {
            this.showVersions.Items.Add(Properties.Resources.Str_ManagerVersion);
            this.showVersions.Items.Add(Properties.Resources.Str_TrafficManagerVersion);
            this.showVersions.Items.Add(Properties.Resources.Str_BothVersion);

            this.showVersions.SelectedIndex = 0;
        }

        void FillLocalizePaymentWay()
        {
            this.paymentWay.DisplayMember = "Name";
            this.paymentWay.ValueMember = "Id";

            List<PaymentType> paymentTypes = this.component.DataAccessor.GetPaymentTypes();

            if (paymentTypes != null)
            {
                paymentTypes = paymentTypes.OrderBy<PaymentType, string>(x => x.Name).ToList();
            }

            this.paymentWay.DataSource = paymentTypes;
        }

        /// <summary>
        /// Toggles every editing control together. The apply button is disabled for both values of
        /// readOnly.
        /// </summary>
        void SetReadOnlyState(bool readOnly)
        {
            this.schedulesComboBox.Enabled = !readOnly;
            this.mediaplanNameTextBox.Enabled = !readOnly;
            this.changeTariffScaleButton.Enabled = !readOnly;
            this.adjustAmountDiscountButton.Enabled = !readOnly;
            this.discountsGrid.ReadOnly = readOnly;
            this.progressControl.Enabled = !readOnly;
            this.bonusCheckBox.Enabled = !readOnly;
            this.okButton.Enabled = !readOnly;
            this.applyButton.Enabled = false;
            this.trailersToolStrip.Enabled = !readOnly;
            this.trailersGrid.ReadOnly = readOnly;
            this.paymentWay.Enabled = !readOnly;
            this.payersList.Enabled = !readOnly;
            planningGrid.ReadOnly = readOnly;
            this.editCommentMediaPlanMenuItem.Enabled = !readOnly;
            this.arrangePhonogramsMenuItem.Enabled = !readOnly;
            this.verticalViewGrid.ReadOnlyState = readOnly;
        }

        /// <summary>
        /// When the lock reports an error, the form switches to view-only and releases the lock.
        /// </summary>
        void lockEditor_OnError(object sender, EventArgs e)
        {
            this.viewonlyFlag = true;
            this.SetReadOnlyState(true);
            this.lockEditor.Unlock();
        }

        /// <summary>
        /// Pasting runs in order: view-only check, then OnBeforeSpotChanged (a false result
        /// cancels), then the helper paste. The vertical view, spot count and a queued cost update
        /// follow.
        /// </summary>
        private void SpotsPaste(GridBlocksXmlFormat.AppendType appendType)
        {
            if (viewonlyFlag)
            {
                MessageBox.Show(Resources.Str_ViewMode);
                return;
            }
            if (!OnBeforeSpotChanged()) { return; }
            mediaGridHelper.SpotsPaste(appendType);
            this.verticalViewGrid.UpdateGrid(this.mediaGridView);
            UpdateSpotsCount();
            this.uiEvents.PushEvent(UiEvents.UpdateCost);
        }

        private void PasteWithRewrite_Click(object sender, EventArgs e)
        {
            SpotsPaste(GridBlocksXmlFormat.AppendType.Rewrite);
        }

        private void PasteWithAppend_Click(object sender, EventArgs e)
        {
            SpotsPaste(GridBlocksXmlFormat.AppendType.Append);
        }

        /// <summary>
        /// Copying is not gated by view-only mode.
        /// </summary>
        private void CopySpots_Click(object sender, EventArgs e)
        {
            mediaGridHelper.SpotsCopy();
        }

        /// <summary>
        /// Each tick runs uiEvents.Update, which dispatches queued events such as UpdateCost.
        /// </summary>
        private void updateUITimer_Tick(object sender, EventArgs e)
        {
            this.uiEvents.Update();
        }
    }
}

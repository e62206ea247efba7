/*
 * Holds the media planner's user-adjustable options and moves them between two stores: a database
 * reached through MediaPlanDBAccessor and a local ExternalSettings node. Most options are
 * Setting<T> objects, each created in the constructor under a string key and seeded from a static
 * table of defaults. Load builds a fresh instance and replaces the database-backed settings one at
 * a time through LoadSetting. It then reads the local values and the grouped settings, which
 * SettingGroup stores as base64-encoded BinaryFormatter data, appends entries for enum values the
 * stored lists lack, and converts the obsolete auto-name flag into a name counter. Save writes the
 * database settings back, then the local ones when a node is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Windows.Forms;
using System.Drawing;
using storm.controls.planningGrid;
using System.IO;
using storm.controls;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Solrovan.Sys;
using MediaPlanner.ObjectModel;
using System.Globalization;
using MediaPlanner.Utilities;
using MediaPlanner.DataAccess;


namespace MediaPlanner
{
	public partial class MediaPlannerComponentSettings
	{
		/// <summary>
		/// Default period view, kept as a plain int rather than a Setting, so it has no Id and no
		/// Changed event. Load reads it from the local node only and turns 0 into 1, and Save
		/// writes it back there.
		/// </summary>
		private int defaultPeriodView;
        public int MediaPlanDefaultPeriodView
        {
            get { return defaultPeriodView; }
            set { defaultPeriodView = value; }
        }

		#region Identifiers
		/// <summary>
		/// Storage keys for each option. The string values, not the constant names, are what the
		/// database and the local node are keyed on, so changing a value orphans whatever was
		/// stored under the old key. Some values, such as "firstInBlockCellColorStr", carry the
		/// suffix inside the key itself and must keep it to find existing data.
		/// </summary>
		private const string MediaPlanDefaultPeriodViewStr = "defaultPeriodView";

		private const string ActivityCategoryCheckStr = "activityCategoryCheck";
		private const string SeveralSpotsInBlockStateStr = "SeveralSpotsInBlockState";
		private const string PhLabelsExistsStr = "PhLabelsState";
		private const string UseStaticSpotsInBlockCheckStr = "UseStaticSpotsInBlockCheck";
		private const string StaticSpotsInBlockStr = "StaticSpotsInBlock";

		private const string CurrencyNameStr = "currencyName";

		private const string MpNameTemplateStr = "mpNameTemplate";
		
		private const string LastClosedDayStr = "lastClosedDay";


        private const string LengthOverflowCheckStr = "lengthOverflowCheck";
        private const string NotEmptyBlockOverflowLenghtCheckStr = "notEmptyBlockOverflowLenghtCheck";
		private const string MinNonRepeatIntervalStr = "minNonRepeatInterval";
		private const string SimplifiedMediaPlanStateControlStr = "simplifiedMediaPlanStateControl";
        private const string SimplifiedMediaPlanModeControlStr = "simplifiedMediaPlanModeControl";
        private const string HideIgnoredMediaPlansStr = "hideIgnoredMediaPlans";
		private const string DisableEqualsMediaPlanNameCheckStr = "disableEqualsMediaPlanNameCheck";
		private const string VoiceRepeatCheckStr = "voiceRepeatCheck";
        private const string DefaultPhonogramDurationStr = "defaultPhonogramDuration";
        private const string DefaultDirectInclusionDurationStr = "defaultDirectInclusionDuration";
        private const string DefaultInnerPhonogramDurationStr = "defaultInnerPhonogramDuration";
        private const string DefaultPeridDelayForBillStr = "defaultPeridDelayForBill";

		private const string FullCellColorStr = "fullCellColor";
		private const string FullCellOutlineColorStr = "fullCellOutlineColor";
		private const string EmptyCellColorStr = "emptyCellColor";
		private const string PartialCellColorStr = "partialCellColor";
		private const string DisabledCellColorStr = "disabledCellColor";
		private const string ConflictColorStr = "conflictColor";
		private const string ConflictVerticalSectionColorStr = "conflictVerticalSectionColor";

        private const string ConflictVerticalSectionBackColorStr = "conflictVerticalSectionBackColor";

		private const string CommaColorStr = "commaColor";
		private const string ManagerVersionColorStr = "managerVersionColor";
		private const string TrafficManagerVersionColorStr = "trafficManagerVersionColor";
		private const string ClosedDayColorStr = "closedDayColor";
        private const string FirstInBlockCellColorStr = "firstInBlockCellColorStr";
        private const string SecondInBlockCellColorStr = "secondInBlockCellColorStr";
        private const string ThirdInBlockkCellColorStr = "thirdInBlockkCellColorStr";
        private const string LastInBlockCellColorStr = "lastInBlockCellColorStr";

		private const string NewSelectionButtonStr = "newSelectionButton";
		private const string AddSelectionButtonStr = "addSelectionButton";
		private const string BeginDragDropButtonStr = "beginDragDropButton";

		private const string ContextMenuClickStr = "contextMenuClick";
		private const string AddTrailerClickStr = "addTrailerClick";
        private const string SetPhonogramReleasedClickStr = "setPhonogramReleasedClick";
        private const string SetPhonogramNotReleasedClickStr = "setPhonogramNotReleasedClick";



        private const string DefaultTrailerStyleStr = "defaultTrailerStyle";
        private const string ReleasedTrailerStyleStr = "releasedTrailerStyle";
        private const string NotReleasedTrailerStyleStr = "notReleasedTrailerStyle";
        private const string BonusReleaseStyleStr = "bonusReleaseStyle";
        private const string WeekendCellColorStr = "weekendCellColorStr";
        private const string MediaPlanSpotsInTimeStateStr = "spotsOfMediaPlanInTimeState";

        private const string CheckedAttributesConflictsStr = "checkedAttributesConflicts";
        private const string UserAttributeSettingsStr = "userAttributeSettingsStr";
        private const string ClosedDayPossibleConflictsStr = "closedDayPossibleConflicts";
        private const string VisibleConflictsStr = "visibleConflicts";

        private const string LogbookEnableStr = "LogbookEnable";

        private const string PhonogramBroadcastNotEqualsToBlockBroadcastStr = "PhonogramBroadcastNotEqualsToBlockBroadcast";
        private const string PhWithBroadcastInBlockWithoutBroadcastStr = "PhWithBroadcastInBlockWithoutBroadcast";
        private const string PhWithoutBroadcastInBlockWithBroadcastStr = "PhWithoutBroadcastInBlockWithBroadcast";
        private const string SpotsWithSamePositionsStr = "SpotsWithSamePositionsStr";
        private const string LogbookPathStr = "LogbookPath";
        private const string LogbookActionsStr = "LogbookActions";
        private const string ShortCutsStr = "ShortCuts";
        /// <summary>
        /// Prefix for every local-node path. Values are read and written under
        /// "MediaPlanLocalSettings\&lt;key&gt;", for example "MediaPlanLocalSettings\LogbookPath"
        /// for the logbook path.
        /// </summary>
        private const string SettingsPath = "MediaPlanLocalSettings";

        private const string AlphaIdentifierStr = "alphaIdentifierStr";
        private const string RegionItemsStr = "RegionItems";
        private const string OneClientConflictCheckStr = "OneClientConflictCheck";

        private const string HorizontalGridScaleIdentifierStr = "HorizontalGridScaleIdentifierStr";
        private const string FillingProgressScaleStr = "FillingProgressScaleStr";
        private const string FillingProgressEnabledStr = "FillingProgressEnabledStr";
        private const string MediaplanPeriodBySpotsPositionsStr = "MediaplanPeriodBySpotsPositionsStr";
        private const string MediaplanNameAutoGenerateStr = "MediaplanNameAutoGenerateStr";
        private const string BillNameAutoGenerateStr = "BillNameAutoGenerateStr";
        private const string OccupationTimeExtendedInfoStr = "OccupationTimeExtendedInfoStr";

        private const string AGColumnSettingsStr = "AGColumnSettingsStr";
        private const string VGCellWidthStr = "VGCellWidthStr";

        private const string HGFullCellColorStr = "HGFullCellColor";
        private const string HGPartialCellColorStr = "HGPartialCellColor";
        private const string HGOverflowCellColorStr = "HGOverflowCellColor";

        private const string ApprovedMpStyleStr = "ApprovedMpStyleStr";
        private const string ReservedMpStyleStr = "ReservedMpStyleStr";
        private const string BlockedMpStyleStr = "BlockedMpStyleStr";
        private const string OnAirMpStyleStr = "OnAirMpStyleStr";
        private const string MpReadOnlyStyleStr = "MpReadOnlyStyleStr";

        private const string CommitedOperationSettingsStr = "CommitedOperationSettingsStr";
        private const string DoubleClickActionsStr = "DoubleClickActionsStr";
        private const string CascadeMediaplanSelectionStr = "CascadeMediaplanSelectionStr";
        private const string BackgroundColorFromAttributeStr = "BackgroundColorFromAttributeStr";
        private const string SplitGridByHourStr = "SplitGridByHourStr";

        private const string DisallowAddSpotToOverflowBlockStr = "DisallowAddSpotToOverflowBlockStr";
        private const string DisallowChangeStateToReservedWithOverflowBlockStr = "DisallowChangeStateToReservedWithOverflowBlockStr";
        private const string MediaPlanReadOnlyStatusesSettingStr = "MediaPlanReadOnlyStatusesSettingStr";
        private const string MediaPlanCalculateBalanceStatusesStr = "MediaPlanCalculateBalanceStatusesStr";
        private const string MediaPlanVATValuesStr = "MediaPlanVATValuesStr";
        private const string MediaPlanRoundPrecissionStr = "MediaPlanRoundPrecissionStr";
        private const string MediaPlanPrecissionTypeStr = "MediaPlanPrecissionTypeStr";
        private const string ReportCatalogStr = "ReportCatalogStr";
        private const string AutoOpenReportStr = "AutoOpenReportStr";
        private const string ReportSaveTypeStr = "ReportSaveTypeStr";
        private const string MediaPlanNameTemplateCounterStr = "MediaPlanNameTemplateCounterStr";

        private const string ImportExcelStartCellAddressStr = "ImportExcelStartCellAddressStr";
        private const string ImportExcelSelectSheetStr = "ImportExcelSelectSheetStr";

        private const string DefaultSpotPositionStr = "DefaultSpotPositionStr";

        #endregion

		#region Fields
        /// <summary>
        /// Shared by all instances and filled once by the static constructor. Values are boxed, so
        /// each entry's runtime type must be exactly the T of the setting it seeds. WithDefault,
        /// LoadSetting and SettingGroup unbox with (T) and throw InvalidCastException on a
        /// mismatch, for example an int stored for a Setting&lt;float&gt;.
        /// </summary>
        private static Dictionary<string, object> defaultSettingsValues;
        
		private Setting<string> currencyName;

		private Setting<string> mpNameTemplate;
		
		private Setting<int> minNonRepeatableInterval;
		private Setting<int> voiceRepeatCheck;
		private Setting<int> lengthOverflowCheck;
        private Setting<int> notEmptyBlockOverflowLenghtCheck;
		/// <summary>
		/// None of these four ConflictWorkType keys has a table default, so they hold whatever a
		/// new Setting holds until the database returns a stored one.
		/// </summary>
		private Setting<ConflictWorkType> severalSpotsInBlockState;
		private Setting<bool> phLabelsExists;
		private Setting<bool> useStaticSpotsInBlockCheck;
        private Setting<bool> activityCategoryCheck;
        private Setting<bool> simplifiedMediaPlanStateCheck;
        private Setting<bool> simplifiedMediaPlanModeCheck;
        private Setting<bool> hideIgnoredMediaPlans;
		private Setting<bool> disableEqualsMediaPlanNameCheck;
		
		private Setting<DateTime> lastClosedDay;
        private Setting<int> defaultPhonogramDuration;
        private Setting<int> defaultDirectInclusionDuration;
        private Setting<int> defaultInnerPhonogramDuration;
        private Setting<int> defaultPeridDelayForBill;

        private Setting<bool> logbookEnableCheck;
        private Setting<ConflictWorkType> phonogramBroadcastNotEqualsToBlockBroadcast;
        private Setting<ConflictWorkType> phWithBroadcastInBlockWithoutBroadcast;
        private Setting<ConflictWorkType> phWithoutBroadcastInBlockWithBroadcast;
        private Setting<ConflictWorkType> spotsWithSamePositions;
        private Setting<string> logbookPath;

        private Setting<bool> alphaIdentifierCheck;
        private Setting<bool> oneClientConflictCheck;

        /// <summary>
        /// These two scales and the progress flag are local-only: Load reads them from settingsNode
        /// and Save writes them there, never to the database.
        /// </summary>
        private Setting<float> horizontalGridScaleValue;
        private Setting<float> fillingProgressScale;
        private Setting<bool> fillingProgressEnabled;
        private Setting<bool> mediaplanPeriodBySpotsPositions;
        private Setting<bool> mediaplanNameAutoGenerate;
        private Setting<bool> billNameAutoGenerate;
        private Setting<bool> occupationTimeExtendedInfo;

        /// <summary>
        /// Each group keeps several settings of one value type in a name-keyed dictionary. Groups
        /// are read from and written to the local node as a whole, and the public properties reach
        /// single entries by key.
        /// </summary>
        private SettingGroup<Color> colorSettings;
        private SettingGroup<ImmutableList<MouseButtonInfo>> mouseSettings;
        private SettingGroup<ImmutableList<MouseClickInfo>> clickSettings;
        private SettingGroup<PlanningGridTrailerStyle> trailerStyleSettings;

        private SettingGroup<ImmutableList<MpShortcut>> shortCuts;
        /// <summary>
        /// The cascade, attribute-background and split-by-hour flags are local-only, like the
        /// report settings further down; the two overflow flags and the status maps below go to the
        /// database.
        /// </summary>
        private Setting<bool> cascadeMediaplanSelection;
        private Setting<bool> backgroundColorFromAttribute;
        private Setting<bool> splitGridByHour;
        private Setting<bool> disallowAddSpotToOverflowBlock;
        private Setting <bool> disallowChangeStateToReservedWithOverflowBlock ;
        private Setting <Dictionary<MediaPlanStatus, bool>> mediaPlanReadOnlyStatuses;
        private Setting <Dictionary<MediaPlanStatus, bool>> mediaPlanCalculateBalanceStatuses;

        /// <summary>
        /// vatValue's Enabled flag doubles as the VAT switch exposed by VatEnabled, so rate and
        /// switch travel together in one Setting.
        /// </summary>
        private Setting<float> vatValue;
        private Setting<int> roundPrecission;
        private Setting<PrecissionType> precissionType;

        private Setting<string> reportCatalog;
        private Setting<bool> autoOpenReport;
        private Setting<ReportSaveType> reportSaveType;

        /// <summary>
        /// Older list of attribute ids. The UserAttributeSettings getter converts it into
        /// userAttributeSettings when that setting is still null.
        /// </summary>
        private Setting<ImmutableList<int>> checkedAttributesConflictsSetting;
        private Setting<ImmutableList<UserAttributeSetting>> userAttributeSettings;
        private Setting<ImmutableList<ConflictValue>> closedDayPossibleConflicts;
        private Setting<ImmutableList<LogbookAction>> logbookActions;
        private Setting<ImmutableList<StaticBlock>> staticSpotsInBlock;
        private Setting<ImmutableList<RegionItem>> regionItems;
        private Setting<ImmutableList<ConflictValue>> visibleConflicts;

        private SettingGroup<ImmutableList<IAdvertisingGridColumn>> advertisingGridColumn;
        /// <summary>
        /// Local-only: starts at 100 in the constructor and may be replaced from settingsNode.
        /// </summary>
        private Setting<int> advertisingVerticalGridCellWidth;
        private SettingGroup<ImmutableList<CommitedOperation>> commitedOperationGroup;
        private SettingGroup<ImmutableList<DoubleClickAction>> doubleClickActionList;

        private Setting<string> importExcelStartCellAddress;
        private Setting<bool> importExcelSelectSheet;

        private Setting<TrailerPlacementMethod> defaultSpotPosition;
        #endregion

		
		/// <summary>
		/// Runs once before the first instance is made, so every default exists before the
		/// constructor's WithDefault calls read them. The first group of entries uses Add, which
		/// throws on a repeated key and would make the type fail to initialise. The later group
		/// uses the indexer, which silently replaces an earlier entry. Keys with no entry here,
		/// such as the int checks and the scales, keep whatever the constructor gives them.
		/// </summary>
		static MediaPlannerComponentSettings()
		{
            defaultSettingsValues = new Dictionary<string, object>();      

            // Taken from the culture current when the type is first used; a later culture change
            // does not alter this default.
            defaultSettingsValues.Add(CurrencyNameStr, System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol);

            // Start cell for Excel import until the database returns a stored value.
            defaultSettingsValues.Add(ImportExcelStartCellAddressStr, "A1");

			// FromArgb(alpha, baseColor) keeps the base colour and sets only its alpha, so these
			// cells are drawn translucent. Alpha 32 of 255 over black gives a faint grey tint, and
			// 64 over green or blue gives a pale wash.
			defaultSettingsValues.Add(DisabledCellColorStr, Color.FromArgb(32,Color.Black));
			defaultSettingsValues.Add(EmptyCellColorStr, Color.White);
			defaultSettingsValues.Add(PartialCellColorStr, Color.FromArgb(64, Color.Green));
			defaultSettingsValues.Add(FullCellColorStr, Color.FromArgb(64, Color.Blue));
			defaultSettingsValues.Add(FullCellOutlineColorStr, Color.Black);
			defaultSettingsValues.Add(ConflictColorStr, Color.Red);

			defaultSettingsValues.Add(ConflictVerticalSectionColorStr, Color.DarkRed);
            defaultSettingsValues.Add(ConflictVerticalSectionBackColorStr, Color.IndianRed);

			defaultSettingsValues.Add(CommaColorStr, SystemColors.WindowText);
			defaultSettingsValues.Add(ManagerVersionColorStr, Color.Black);
			defaultSettingsValues.Add(TrafficManagerVersionColorStr, Color.Blue);
            // Alpha 25 over green, fainter than the 64 used for partial cells.
            defaultSettingsValues.Add(WeekendCellColorStr,Color.FromArgb(25,Color.Green));
			defaultSettingsValues.Add(ClosedDayColorStr, Color.FromArgb(200,200,200));

            // FromArgb(r, g, b) sets alpha to 255, so these four block-position colours are
            // opaque.
            defaultSettingsValues.Add(FirstInBlockCellColorStr, Color.FromArgb(253, 201, 162));
            defaultSettingsValues.Add(SecondInBlockCellColorStr, Color.FromArgb(253, 235, 162));
            defaultSettingsValues.Add(ThirdInBlockkCellColorStr, Color.FromArgb(235, 254, 160));
            defaultSettingsValues.Add(LastInBlockCellColorStr, Color.FromArgb(196, 253, 162));

            // Default durations and bill delay. They apply while the setting's Id stays -1, that
            // is, while no stored row has been returned for them.
            defaultSettingsValues.Add(DefaultPhonogramDurationStr, 30000);
            defaultSettingsValues.Add(DefaultDirectInclusionDurationStr, 30000);
            defaultSettingsValues.Add(DefaultInnerPhonogramDurationStr, 30000);
            defaultSettingsValues.Add(DefaultPeridDelayForBillStr, 0);

            defaultSettingsValues.Add(HGFullCellColorStr, Color.FromArgb(0, 185, 27));
            defaultSettingsValues.Add(HGPartialCellColorStr, Color.FromArgb(194, 250, 177));
            defaultSettingsValues.Add(HGOverflowCellColorStr, Color.FromArgb(13, 117, 108));

            // Button and click bindings are wrapped in ImmutableList so one action can have
            // several bindings. AddTrailerClick, for example, gets two: Alt plus left click, and a
            // left click whose first MouseClickInfo argument is true.
            defaultSettingsValues[NewSelectionButtonStr] = MakeButtonsList(new MouseButtonInfo(MouseButtons.Left, Keys.None));
			defaultSettingsValues[AddSelectionButtonStr] = MakeButtonsList(new MouseButtonInfo(MouseButtons.Left, Keys.Control));
			defaultSettingsValues[BeginDragDropButtonStr] = MakeButtonsList(new MouseButtonInfo(MouseButtons.Right, Keys.None));

			defaultSettingsValues[ContextMenuClickStr] = MakeClicksList(new MouseClickInfo(false, MouseButtons.Right, Keys.None));
			defaultSettingsValues[AddTrailerClickStr] = MakeClicksList(new MouseClickInfo(false, MouseButtons.Left, Keys.Alt),
                                                                       new MouseClickInfo(true, MouseButtons.Left, Keys.None));

            // Released uses right click plus Alt, and not-released uses right click plus Control.
            // The DefaultSetPhonogram... properties return these same table objects.
            defaultSettingsValues[SetPhonogramReleasedClickStr] = MakeClicksList(new MouseClickInfo(false, MouseButtons.Right, Keys.Alt));
            defaultSettingsValues[SetPhonogramNotReleasedClickStr] = MakeClicksList(new MouseClickInfo(false, MouseButtons.Right, Keys.Control));


            defaultSettingsValues[DefaultTrailerStyleStr] = new PlanningGridTrailerStyle(Color.Transparent,null,null,null);
            defaultSettingsValues[ReleasedTrailerStyleStr] = new PlanningGridTrailerStyle(Color.Transparent, true, null, null);
            defaultSettingsValues[NotReleasedTrailerStyleStr] = new PlanningGridTrailerStyle(Color.Red, null, null, null);
            defaultSettingsValues[BonusReleaseStyleStr] = new PlanningGridTrailerStyle(Color.Transparent, true, null, null);
            defaultSettingsValues[MediaPlanSpotsInTimeStateStr] = new PlanningGridTrailerStyle(Color.Blue, true, null, null);

            // Status styles each get their own colour. Among them, only the on-air style passes
            // true as the second argument.
            defaultSettingsValues[ApprovedMpStyleStr] = new PlanningGridTrailerStyle(Color.FromArgb(29, 154, 0), false, false, false);
            defaultSettingsValues[ReservedMpStyleStr] = new PlanningGridTrailerStyle(Color.FromArgb(165, 93, 165), false, false, false);
            defaultSettingsValues[BlockedMpStyleStr] = new PlanningGridTrailerStyle(Color.FromArgb(220, 0, 0), false, false, false);
            defaultSettingsValues[OnAirMpStyleStr] = new PlanningGridTrailerStyle(Color.Black, true, false, false);
            defaultSettingsValues[MpReadOnlyStyleStr] = new PlanningGridTrailerStyle(Color.FromArgb(245, 182, 33), false, false, false);

		}

        private static bool ReadBoolValue(XmlDocument doc, string nodePath, string propertyName)
		{
            return true;
		}

        
		
		private static XmlNode FindNode(XmlDocument doc, string nodePath)
		{
			XmlNode currentNode = doc;
			string[] nodeNames = nodePath.Split('.');
			for(int i = 0; nodeNames.Length > i; i++)
			{
				bool found = false;
				foreach(XmlNode node in currentNode.ChildNodes)
				{
					if(node.Name == nodeNames[i])
					{
						currentNode = node;
						found = true;
						break;
					}
				}

				if(!found)
					return null; 
			}
			return currentNode;
		}

		private static string FindValue(XmlDocument doc, string nodePath, string propertyName)
		{
			XmlNode currentNode = doc;
			string[] nodeNames = nodePath.Split('.');
			for (int i = 0; nodeNames.Length > i; i++)
			{
				bool found = false;
				foreach (XmlNode node in currentNode.ChildNodes)
				{
					if (node.Name == nodeNames[i])
					{
						currentNode = node;
						found = true;
						break;
					}
				}

				if (!found)
					throw new Exception(Properties.Resources.Str_ResourceNotFound + nodePath);
			}
			string returnValue = currentNode.Attributes[propertyName].InnerXml;
			return returnValue;
		}

		/// <summary>
		/// Public entry point. It builds the four int settings with Id -1 and passes them on. None
		/// of their names has an entry in defaultSettingsValues, so they are not run through
		/// WithDefault.
		/// </summary>
		public MediaPlannerComponentSettings() : this(
            new Setting<int>(-1, MinNonRepeatIntervalStr),
            new Setting<int>(-1, VoiceRepeatCheckStr),
            new Setting<int>(-1, LengthOverflowCheckStr),
            new Setting<int>(-1, NotEmptyBlockOverflowLenghtCheckStr)) { }

        /// <summary>
        /// Creates every setting under its name with its default value (none where
        /// defaultSettingsValues has none); Load then takes the stored values in their place.
        /// </summary>
        private MediaPlannerComponentSettings(Setting<int> minNonRepeatableInterval, Setting<int> voiceRepeatCheck,
            Setting<int> lengthOverflowCheck, Setting<int> notEmptyBlockOverflowLenghtCheck)
        {
            this.minNonRepeatableInterval = minNonRepeatableInterval;
            this.voiceRepeatCheck = voiceRepeatCheck;
            this.lengthOverflowCheck = lengthOverflowCheck;
            this.notEmptyBlockOverflowLenghtCheck = notEmptyBlockOverflowLenghtCheck;

            // Built first because closedDayPossibleConflicts and visibleConflicts below are seeded
            // from it, and Load later checks stored closed-day conflicts against it. It has one
            // entry per Conflicts value, all flagged false.
            supportedConflicts = Enum.GetValues(typeof(Conflicts)).Cast<Conflicts>().Select(x => new ConflictValue(x, false)).ToList();

            // Every setting starts with Id -1. LoadSetting uses that Id to tell a setting the
            // database supplied from one it did not.
            currencyName = WithDefault(new Setting<string>(-1, CurrencyNameStr));
            mpNameTemplate = WithDefault(new Setting<string>(-1, MpNameTemplateStr));
            severalSpotsInBlockState = WithDefault(new Setting<ConflictWorkType>(-1, SeveralSpotsInBlockStateStr));
            phLabelsExists = WithDefault(new Setting<bool>(-1, PhLabelsExistsStr));
            useStaticSpotsInBlockCheck = WithDefault(new Setting<bool>(-1, UseStaticSpotsInBlockCheckStr));
            activityCategoryCheck = WithDefault(new Setting<bool>(-1, ActivityCategoryCheckStr));
            simplifiedMediaPlanStateCheck = WithDefault(new Setting<bool>(-1, SimplifiedMediaPlanStateControlStr));
            simplifiedMediaPlanModeCheck = WithDefault(new Setting<bool>(-1, SimplifiedMediaPlanModeControlStr));
            hideIgnoredMediaPlans = WithDefault(new Setting<bool>(-1, HideIgnoredMediaPlansStr));
            disableEqualsMediaPlanNameCheck = WithDefault(new Setting<bool>(-1, DisableEqualsMediaPlanNameCheckStr));
            lastClosedDay = WithDefault(new Setting<DateTime>(-1, LastClosedDayStr));
            defaultPhonogramDuration = WithDefault(new Setting<int>(-1, DefaultPhonogramDurationStr));
            defaultDirectInclusionDuration = WithDefault(new Setting<int>(-1, DefaultDirectInclusionDurationStr));
            defaultInnerPhonogramDuration = WithDefault(new Setting<int>(-1, DefaultInnerPhonogramDurationStr));
            defaultPeridDelayForBill = WithDefault(new Setting<int>(-1, DefaultPeridDelayForBillStr));
            logbookEnableCheck = WithDefault(new Setting<bool>(-1, LogbookEnableStr));
            phonogramBroadcastNotEqualsToBlockBroadcast = WithDefault(new Setting<ConflictWorkType>(-1, PhonogramBroadcastNotEqualsToBlockBroadcastStr));
            phWithBroadcastInBlockWithoutBroadcast = WithDefault(new Setting<ConflictWorkType>(-1, PhWithBroadcastInBlockWithoutBroadcastStr));
            phWithoutBroadcastInBlockWithBroadcast = WithDefault(new Setting<ConflictWorkType>(-1, PhWithoutBroadcastInBlockWithBroadcastStr));
            spotsWithSamePositions = WithDefault(new Setting<ConflictWorkType>(-1, SpotsWithSamePositionsStr));
            logbookPath = WithDefault(new Setting<string>(-1, LogbookPathStr));
            alphaIdentifierCheck = WithDefault(new Setting<bool>(-1, AlphaIdentifierStr));
            oneClientConflictCheck = WithDefault(new Setting<bool>(-1, OneClientConflictCheckStr));
            // Neither scale has a table default, so their starting value of 1f is set here; Load
            // may replace it from the local node.
            horizontalGridScaleValue = new Setting<float>(-1, HorizontalGridScaleIdentifierStr) { Value = 1f };
            fillingProgressScale = new Setting<float>(-1, FillingProgressScaleStr) { Value = 1f };
            fillingProgressEnabled = WithDefault(new Setting<bool>(-1, FillingProgressEnabledStr));
            mediaplanPeriodBySpotsPositions = WithDefault(new Setting<bool>(-1, MediaplanPeriodBySpotsPositionsStr));
            mediaplanNameAutoGenerate = WithDefault(new Setting<bool>(-1, MediaplanNameAutoGenerateStr));
            billNameAutoGenerate = WithDefault(new Setting<bool>(-1, BillNameAutoGenerateStr));
            occupationTimeExtendedInfo = WithDefault(new Setting<bool>(-1, OccupationTimeExtendedInfoStr));
            cascadeMediaplanSelection = WithDefault(new Setting<bool>(-1, CascadeMediaplanSelectionStr));
            backgroundColorFromAttribute = WithDefault(new Setting<bool>(-1, BackgroundColorFromAttributeStr));
            splitGridByHour = WithDefault(new Setting<bool>(-1, SplitGridByHourStr));
            disallowAddSpotToOverflowBlock = WithDefault(new Setting<bool>(-1, DisallowAddSpotToOverflowBlockStr));
            disallowChangeStateToReservedWithOverflowBlock = WithDefault(new Setting<bool>(-1, DisallowChangeStateToReservedWithOverflowBlockStr));
            // One false entry per status. Distinct guards ToDictionary, which throws on a repeated
            // key, against enum members that share a numeric value.
            mediaPlanReadOnlyStatuses = new Setting<Dictionary<MediaPlanStatus, bool>>(-1, MediaPlanReadOnlyStatusesSettingStr)
                { Value = Enum.GetValues(typeof(MediaPlanStatus)).Cast<MediaPlanStatus>().Distinct().ToDictionary(x => x, x => false) };
            // Same shape as the read-only map, but every status starts true.
            mediaPlanCalculateBalanceStatuses = new Setting<Dictionary<MediaPlanStatus, bool>>(-1, MediaPlanCalculateBalanceStatusesStr)
                { Value = Enum.GetValues(typeof(MediaPlanStatus)).Cast<MediaPlanStatus>().Distinct().ToDictionary(x => x, x => true) };
            vatValue = WithDefault(new Setting<float>(-1, MediaPlanVATValuesStr));
            roundPrecission = WithDefault(new Setting<int>(-1, MediaPlanRoundPrecissionStr));
            precissionType = WithDefault(new Setting<PrecissionType>(-1, MediaPlanPrecissionTypeStr));
            reportCatalog = WithDefault(new Setting<string>(-1, ReportCatalogStr));
            autoOpenReport = WithDefault(new Setting<bool>(-1, AutoOpenReportStr));
            reportSaveType = WithDefault(new Setting<ReportSaveType>(-1, ReportSaveTypeStr));
            checkedAttributesConflictsSetting = WithDefault(new Setting<ImmutableList<int>>(-1, CheckedAttributesConflictsStr));
            userAttributeSettings = WithDefault(new Setting<ImmutableList<UserAttributeSetting>>(-1, UserAttributeSettingsStr));
            // Every supported conflict starts false for closed days and true in visibleConflicts
            // below. Closed-day entries take supportedConflicts as they are, while visible ones
            // are rebuilt with the flag set.
            closedDayPossibleConflicts = new Setting<ImmutableList<ConflictValue>>(-1, ClosedDayPossibleConflictsStr)
                { Value = new ImmutableList<ConflictValue>(supportedConflicts) };
            // Starts empty; Load appends one disabled entry for each Actions value that is missing
            // from the list.
            logbookActions = new Setting<ImmutableList<LogbookAction>>(-1, LogbookActionsStr)
                { Value = new ImmutableList<LogbookAction>(new List<LogbookAction>()) };
            staticSpotsInBlock = new Setting<ImmutableList<StaticBlock>>(-1, StaticSpotsInBlockStr)
                { Value = new ImmutableList<StaticBlock>(new List<StaticBlock>()) };
            regionItems = WithDefault(new Setting<ImmutableList<RegionItem>>(-1, RegionItemsStr));
            visibleConflicts = new Setting<ImmutableList<ConflictValue>>(-1, VisibleConflictsStr)
                { Value = new ImmutableList<ConflictValue>(supportedConflicts.Select(x => new ConflictValue(x.Conflict, true))) };
            // Starts at 100 with no table default; the local node may override it.
            advertisingVerticalGridCellWidth = new Setting<int>(-1, VGCellWidthStr) { Value = 100 };
            importExcelStartCellAddress = WithDefault(new Setting<string>(-1, ImportExcelStartCellAddressStr));
            importExcelSelectSheet = WithDefault(new Setting<bool>(-1, ImportExcelSelectSheetStr));
            defaultSpotPosition = WithDefault(new Setting<TrailerPlacementMethod>(-1, DefaultSpotPositionStr));

            // Every name listed here has a Color entry in the table that WithDefault applies. Each
            // colour property indexes the group by one of these names, so a name left out of this
            // list makes that property throw KeyNotFoundException.
            colorSettings = new SettingGroup<Color>(this);
            foreach (string name in new[] { FullCellColorStr, FullCellOutlineColorStr, EmptyCellColorStr, PartialCellColorStr,
                DisabledCellColorStr, ConflictColorStr, ConflictVerticalSectionColorStr, ConflictVerticalSectionBackColorStr,
                CommaColorStr, ManagerVersionColorStr, TrafficManagerVersionColorStr, WeekendCellColorStr, ClosedDayColorStr,
                HGFullCellColorStr, HGPartialCellColorStr, HGOverflowCellColorStr, FirstInBlockCellColorStr,
                SecondInBlockCellColorStr, ThirdInBlockkCellColorStr, LastInBlockCellColorStr })
                colorSettings.Add(WithDefault(new Setting<Color>(-1, name)));

            // Bindings are created with Enabled set before their table defaults are applied.
            mouseSettings = new SettingGroup<ImmutableList<MouseButtonInfo>>(this);
            foreach (string name in new[] { NewSelectionButtonStr, AddSelectionButtonStr, BeginDragDropButtonStr })
                mouseSettings.Add(WithDefault(MakeButtonSetting(name)));

            clickSettings = new SettingGroup<ImmutableList<MouseClickInfo>>(this);
            foreach (string name in new[] { ContextMenuClickStr, AddTrailerClickStr, SetPhonogramReleasedClickStr, SetPhonogramNotReleasedClickStr })
                clickSettings.Add(WithDefault(MakeClickSetting(name)));

            trailerStyleSettings = new SettingGroup<PlanningGridTrailerStyle>(this);
            foreach (string name in new[] { DefaultTrailerStyleStr, ReleasedTrailerStyleStr, NotReleasedTrailerStyleStr,
                BonusReleaseStyleStr, MediaPlanSpotsInTimeStateStr, ApprovedMpStyleStr, ReservedMpStyleStr, BlockedMpStyleStr,
                OnAirMpStyleStr, MpReadOnlyStyleStr })
                trailerStyleSettings.Add(WithDefault(new Setting<PlanningGridTrailerStyle>(-1, name)));

            // Starts with an empty list; Load adds one MpShortcut for each ShortCutType the stored
            // list lacks.
            shortCuts = new SettingGroup<ImmutableList<MpShortcut>>(this);
            shortCuts.Add(new Setting<ImmutableList<MpShortcut>>(-1, ShortCutsStr) { Value = new ImmutableList<MpShortcut>(new List<MpShortcut>()) });

            advertisingGridColumn = new SettingGroup<ImmutableList<IAdvertisingGridColumn>>(this);
            // Default layout: five horizontal-grid columns with SortOrder 0 to 4 and two
            // vertical-grid columns with SortOrder 0 and 1, all created with true. SortOrder
            // restarts for each grid kind. Load keeps this list as a fallback and appends any
            // default column whose type the stored list lacks.
            advertisingGridColumn.Add(new Setting<ImmutableList<IAdvertisingGridColumn>>(-1, AGColumnSettingsStr)
            {
                Value = MakeGridColumnList(
                    new AdvertisingHorizontalGridColumn(HorizontalGridColumn.TimeColumn, true) { SortOrder = 0 },
                    new AdvertisingHorizontalGridColumn(HorizontalGridColumn.TypeColumn, true) { SortOrder = 1 },
                    new AdvertisingHorizontalGridColumn(HorizontalGridColumn.DurationColumn, true) { SortOrder = 2 },
                    new AdvertisingHorizontalGridColumn(HorizontalGridColumn.FreeTimeColumn, true) { SortOrder = 3 },
                    new AdvertisingHorizontalGridColumn(HorizontalGridColumn.BroadcastColumn, true) { SortOrder = 4 },
                    new AdvertisingVerticalGridColumn(VerticalGridColumn.FreeTimeColumn, true) { SortOrder = 0 },
                    new AdvertisingVerticalGridColumn(VerticalGridColumn.OccupationTimeColumn, true) { SortOrder = 1 })
            });

            commitedOperationGroup = new SettingGroup<ImmutableList<CommitedOperation>>(this);
            // One entry per distinct CommitedOperations value, each created with true. Distinct
            // drops enum aliases so that no operation appears twice.
            commitedOperationGroup.Add(new Setting<ImmutableList<CommitedOperation>>(-1, CommitedOperationSettingsStr)
            {
                Value = MakeCommitedOperationList(Enum.GetValues(typeof(CommitedOperations)).Cast<CommitedOperations>().Distinct()
                    .Select(x => new CommitedOperation(x, true)).ToArray())
            });

            doubleClickActionList = new SettingGroup<ImmutableList<DoubleClickAction>>(this);
            // One entry per DoubleClickActions value. Only NoneAction is created active, which
            // GetActiveDoubleClickAction reports as NoneAction.
            doubleClickActionList.Add(new Setting<ImmutableList<DoubleClickAction>>(-1, DoubleClickActionsStr)
            {
                Value = MakeDoubleClickActionList(Enum.GetValues(typeof(DoubleClickActions)).Cast<DoubleClickActions>()
                    .Select(x => new DoubleClickAction(x, x == DoubleClickActions.NoneAction)).ToArray())
            });
        }

        /// <summary>
        /// Gives the setting the default value kept under its name, where there is one.
        /// </summary>
        private static Setting<T> WithDefault<T>(Setting<T> setting)
        {
            object defaultValue;
            // A name with no table entry leaves the setting unchanged. A table value of the wrong
            // type throws here, during construction, rather than later.
            if (defaultSettingsValues.TryGetValue(setting.Name, out defaultValue))
                setting.Value = (T)defaultValue;
            return setting;
        }

        /// <summary>
        /// Marks the setting Enabled before any value is set; SettingGroup's node loading also sets
        /// Enabled when it finds a stored value.
        /// </summary>
        private Setting<ImmutableList<MouseButtonInfo>> MakeButtonSetting(string name)
        {
            Setting<ImmutableList<MouseButtonInfo>> result = new Setting<ImmutableList<MouseButtonInfo>>(-1, name);
            result.Enabled = true;
            return result;
        }

        /// <summary>
        /// params lets the static constructor pass one binding or several in a single call.
        /// </summary>
        private static ImmutableList<MouseButtonInfo> MakeButtonsList(params MouseButtonInfo[] buttons)
        {
            return new ImmutableList<MouseButtonInfo>(buttons);
        }

        private static Setting<ImmutableList<MouseClickInfo>> MakeClickSetting(string name)
        {
            Setting<ImmutableList<MouseClickInfo>> result = new Setting<ImmutableList<MouseClickInfo>>(-1, name);
            result.Enabled = true;
            return result;
        }

        private static ImmutableList<MouseClickInfo> MakeClicksList(params MouseClickInfo[] buttons)
        {
            return new ImmutableList<MouseClickInfo>(buttons);
        }

        private static ImmutableList<IAdvertisingGridColumn> MakeGridColumnList(params IAdvertisingGridColumn[] columns)
        {
            return new ImmutableList<IAdvertisingGridColumn> (columns);
        }

        private static ImmutableList<CommitedOperation> MakeCommitedOperationList(params CommitedOperation[] operations)
        {
            return new ImmutableList<CommitedOperation>(operations);
        }

        private static ImmutableList<DoubleClickAction> MakeDoubleClickActionList(params DoubleClickAction[] actions)
        {
            return new ImmutableList<DoubleClickAction>(actions);
        }

		/// <summary>
		/// Raised with this object as sender when a setting hooked up by LoadSetting reports a
		/// change.
		/// </summary>
		public event EventHandler Changed;

        /// <summary>
        /// One ConflictValue per Conflicts member, built in the constructor. It is the full list
        /// that closed-day and visible conflicts are seeded from, and that Load completes the
        /// closed-day list against.
        /// </summary>
        private List<ConflictValue> supportedConflicts;

		#region Properties

        /// <summary>
        /// Properties from here on pass straight through to a setting's Value. Assigning one goes
        /// through the Setting's own setter, so any change notification comes from the Setting, not
        /// from these properties.
        /// </summary>
        public bool ActivityCategoryCheck
		{
			get { return activityCategoryCheck.Value; }
			set { activityCategoryCheck.Value = value; }
		}

		public ConflictWorkType SeveralSpotsInBlock
		{
			get { return severalSpotsInBlockState.Value; }
			set { severalSpotsInBlockState.Value = value; }
		}

        public bool PhLabelsExists
		{
			get { return phLabelsExists.Value; }
			set { phLabelsExists.Value = value; }
		}

        public bool UseStaticSpotsInBlockCheck
		{
			get { return useStaticSpotsInBlockCheck.Value; }
			set { useStaticSpotsInBlockCheck.Value = value; }
		}

		public string CurrencyName
		{
			get { return currencyName.Value; }
			set { currencyName.Value = value; }
		}

        public string ImportExcelStartCellAddress
        {
            get { return importExcelStartCellAddress.Value; }
            set { importExcelStartCellAddress.Value = value; }
        }

        public bool ImportExcelSelectSheet
        {
            get { return importExcelSelectSheet.Value; }
            set { importExcelSelectSheet.Value = value; }
        }

		/// <summary>
		/// Load sets this to "&lt;COUNTER&gt;" when it converts the obsolete auto-name flag.
		/// </summary>
		public string MpNameTemplate
		{
			get { return mpNameTemplate.Value; }
			set { mpNameTemplate.Value = value; }
		}
		
		public DateTime LastClosedDay
		{
			get { return lastClosedDay.Value; }
			set { lastClosedDay.Value = value; }
		}

        /// <summary>
        /// The three int checks expose the Setting object itself instead of its value, so callers
        /// can reach its Id, Enabled flag and Value; Save passes these same objects to the
        /// database.
        /// </summary>
        public Setting<int> LengthOverflowCheck
        {
            get { return lengthOverflowCheck; }
        }

        public Setting<int> NotEmptyBlockOverflowLenghtCheck
        {
            get { return notEmptyBlockOverflowLenghtCheck; }
        }

		public Setting<int> MinNonRepeatableInterval
		{
			get { return minNonRepeatableInterval; }
		}

        public bool SimplifiedMediaPlanStateCheck
		{
			get { return simplifiedMediaPlanStateCheck.Value; }
            set { simplifiedMediaPlanStateCheck.Value = value; }
		}

        public bool SimplifiedMediaPlanModeCheck
        {
            get { return simplifiedMediaPlanModeCheck.Value; }
            set { simplifiedMediaPlanModeCheck.Value = value; }
        }

        public bool HideIgnoredMediaPlans
        {
            get { return hideIgnoredMediaPlans.Value; }
            set { hideIgnoredMediaPlans.Value = value; }
        }

        public bool DisallowAddSpotToOverflowBlock
        {
            get { return disallowAddSpotToOverflowBlock.Value; }
            set { disallowAddSpotToOverflowBlock.Value = value; }
        }

        public bool DisallowChangeStateToReservedWithOverflowBlock
        {
            get { return disallowChangeStateToReservedWithOverflowBlock.Value; }
            set { disallowChangeStateToReservedWithOverflowBlock.Value = value; }
        }

		public bool DisableEqualsMediaPlanNameCheck
		{
			get { return disableEqualsMediaPlanNameCheck.Value; }
			set { disableEqualsMediaPlanNameCheck.Value = value; }
		}

        /// <summary>
        /// Returns the stored dictionary itself, so changing an entry in place alters the setting
        /// without going through its Value setter.
        /// </summary>
        public Dictionary<MediaPlanStatus, bool> MediaPlanReadOnlyStatuses
        {
            get { return mediaPlanReadOnlyStatuses.Value; }
            set { mediaPlanReadOnlyStatuses.Value = value; }
        }

        public Dictionary<MediaPlanStatus, bool> MediaPlanCalculateBalanceStatuses
        {
            get { return mediaPlanCalculateBalanceStatuses.Value; }
            set { mediaPlanCalculateBalanceStatuses.Value = value; }
        }

		public Setting<int> VoiceRepeatCheck
		{
			get { return voiceRepeatCheck; }
		}

        public bool LogbookEnableCheck
        {
            get { return logbookEnableCheck.Value; }
            set { logbookEnableCheck.Value = value; }
        }

        public ConflictWorkType PhonogramBroadcastNotEqualsToBlockBroadcast
        {
            get { return phonogramBroadcastNotEqualsToBlockBroadcast.Value; }
            set { phonogramBroadcastNotEqualsToBlockBroadcast.Value = value; }
        }

        public ConflictWorkType PhWithBroadcastInBlockWithoutBroadcast
        {
            get { return phWithBroadcastInBlockWithoutBroadcast.Value; }
            set { phWithBroadcastInBlockWithoutBroadcast.Value = value; }
        }

        public ConflictWorkType PhWithoutBroadcastInBlockWithBroadcast
        {
            get { return phWithoutBroadcastInBlockWithBroadcast.Value; }
            set { phWithoutBroadcastInBlockWithBroadcast.Value = value; }
        }

        public ConflictWorkType SpotsWithSamePositions
        {
            get { return spotsWithSamePositions.Value; }
            set { spotsWithSamePositions.Value = value; }
        }

        public string LogbookPath
        {
            get { return logbookPath.Value; }
            set { logbookPath.Value = value; }
        }

        public int DefaultPhonogramDuration
        {
            get { return defaultPhonogramDuration.Value; }
            set { defaultPhonogramDuration.Value = value; }
        }

        public int DefaultDirectInclusionDuration
        {
            get { return defaultDirectInclusionDuration.Value; }
            set { defaultDirectInclusionDuration.Value = value; }
        }

        public int DefaultInnerPhonogramDuration
        {
            get { return defaultInnerPhonogramDuration.Value; }
            set { defaultInnerPhonogramDuration.Value = value; }
        }

        public int DefaultPeridDelayForBill
        {
            get { return defaultPeridDelayForBill.Value; }
            set { defaultPeridDelayForBill.Value = value; }
        }

        public bool AlphaIdentifierCheck
        {
            get { return alphaIdentifierCheck.Value; }
            set { alphaIdentifierCheck.Value = value; }
        }

        /// <summary>
        /// Local-only: Load reads it as a float from the node, and Save writes it back under
        /// HorizontalGridScaleIdentifierStr.
        /// </summary>
        public float HorizontalGridScaleValue
        {
            get { return horizontalGridScaleValue.Value; }
            set { horizontalGridScaleValue.Value = value; }
        }

        public float FillingProgressScale
        {
            get { return fillingProgressScale.Value; }
            set { fillingProgressScale.Value = value; }
        }

        public bool FillingProgressEnabled
        {
            get { return fillingProgressEnabled.Value; }
            set { fillingProgressEnabled.Value = value; }
        }

        public bool MediaplanPeriodBySpotsPositions
        {
            get { return mediaplanPeriodBySpotsPositions.Value; }
            set { mediaplanPeriodBySpotsPositions.Value = value; }
        }

        /// <summary>
        /// Still read from and written to the database so that Load can find a set flag and convert
        /// it. Load clears the flag after switching the name template to the counter.
        /// </summary>
        [Obsolete]
        public bool MediaplanNameAutoGenerate
        {
            get { return mediaplanNameAutoGenerate.Value; }
            set { mediaplanNameAutoGenerate.Value = value; }
        }

        public bool BillNameAutoGenerate
        {
            get { return billNameAutoGenerate.Value; }
            set { billNameAutoGenerate.Value = value; }
        }

        public bool OccupationTimeExtendedInfo
        {
            get { return occupationTimeExtendedInfo.Value; }
            set { occupationTimeExtendedInfo.Value = value; }
        }

        public bool OneClientConflictCheck
        {
            get { return oneClientConflictCheck.Value; }
            set { oneClientConflictCheck.Value = value; }
        }

        public bool CascadeMediaplanSelection
        {
            get { return cascadeMediaplanSelection.Value; }
            set { cascadeMediaplanSelection.Value = value; }
        }

        public bool BackgroundColorFromAttribute
        {
            get { return backgroundColorFromAttribute.Value; }
            set { backgroundColorFromAttribute.Value = value; }
        }

        public bool SplitGridByHour
        {
            get { return splitGridByHour.Value; }
            set { splitGridByHour.Value = value; }
        }

        public string ReportCatalog
        {
            get { return reportCatalog.Value; }
            set { reportCatalog.Value = value; }
        }

        public bool AutoOpenReport
        {
            get { return autoOpenReport.Value; }
            set { autoOpenReport.Value = value; }
        }

        public ReportSaveType ReportSaveType
        {
            get { return reportSaveType.Value; }
            set { reportSaveType.Value = value; }
        }

        public bool VatEnabled
        {
            get { return vatValue.Enabled; }
            set { vatValue.Enabled = value; }
        }

        public float VatValue
        {
            get { return vatValue.Value; }
            set { vatValue.Value = value; }
        }

        public int RoundPrecission
        {
            get { return roundPrecission.Value; }
            set { roundPrecission.Value = value; }
        }

        public PrecissionType PrecissionType
        {
            get { return precissionType.Value; }
            set { precissionType.Value = value; }
        }

        /// <summary>
        /// Turns the percentage into a fraction. With VAT enabled and VatValue 20, 20 * 0.01f gives
        /// a float near 0.2, and Convert.ToDecimal, which keeps about seven significant digits,
        /// returns 0.2. With VAT disabled the rate is ignored and 0 is returned.
        /// </summary>
        public decimal VatCoeff
        {
            get { return VatEnabled ? Convert.ToDecimal(VatValue * 0.01f) : decimal.Zero; }
        }

        /// <summary>
        /// Reads the counter fresh from the database on each call instead of keeping it in a field.
        /// With no stored row, the value is whatever a new Setting&lt;int&gt; holds, since the
        /// counter has no table default. LoadSetting also hooks this throwaway setting's Changed
        /// event to this object.
        /// </summary>
        public int GetMediaPlanNameTemplateCounter(MediaPlanDBAccessor dbAccessor)
        {
            Setting<int> setting = new Setting<int>(-1, MediaPlanNameTemplateCounterStr);
            LoadSetting(ref setting, dbAccessor);
            return setting.Value;
        }

        /// <summary>
        /// Writes the counter at once through a new Setting with Id -1, independent of Save.
        /// </summary>
        public void SaveMediaPlanNameTemplateCounter(MediaPlanDBAccessor dbAccessor, int value)
        {
            Setting<int> setting = new Setting<int>(-1, MediaPlanNameTemplateCounterStr);
            setting.Value = value;
            dbAccessor.UpdateSetting(setting);
        }

        #region Colors

        /// <summary>
        /// Colour properties read and write the current value in colorSettings. The Default...
        /// colour properties further down read the static table instead, so neither Load nor these
        /// setters affect them.
        /// </summary>
        public Color FullCellColor
        {
            get { return colorSettings[FullCellColorStr].Value; }
            set { colorSettings[FullCellColorStr].Value = value; }
        }
        public Color FullCellOutlineColor
        {
            get { return colorSettings[FullCellOutlineColorStr].Value; }
            set { colorSettings[FullCellOutlineColorStr].Value = value; }
        }
        public Color EmptyCellColor
        {
            get { return colorSettings[EmptyCellColorStr].Value; }
            set { colorSettings[EmptyCellColorStr].Value = value; }
        }
        public Color PartialCellColor
        {
            get { return colorSettings[PartialCellColorStr].Value; }
            set { colorSettings[PartialCellColorStr].Value = value; }
        }
        public Color DisabledCellColor
        {
            get { return colorSettings[DisabledCellColorStr].Value; }
            set { colorSettings[DisabledCellColorStr].Value = value; }
        }
        public Color ConflictColor
        {
            get { return colorSettings[ConflictColorStr].Value; }
            set { colorSettings[ConflictColorStr].Value = value; }
        }
        public Color ConflictVerticalSectionColor
        {
            get { return colorSettings[ConflictVerticalSectionColorStr].Value; }
            set { colorSettings[ConflictVerticalSectionColorStr].Value = value; }
        }
        public Color ConflictVerticalSectionBackColor
        {
            get { return colorSettings[ConflictVerticalSectionBackColorStr].Value; }
            set { colorSettings[ConflictVerticalSectionBackColorStr].Value = value; }
        }
        public Color CommaColor
        {
            get { return colorSettings[CommaColorStr].Value; }
            set { colorSettings[CommaColorStr].Value = value; }
        }
        public Color ManagerVersionColor
        {
            get { return colorSettings[ManagerVersionColorStr].Value; }
            set { colorSettings[ManagerVersionColorStr].Value = value; }
        }
        public Color TrafficManagerVersionColor
        {
            get { return colorSettings[TrafficManagerVersionColorStr].Value; }
            set { colorSettings[TrafficManagerVersionColorStr].Value = value; }
        }
        public Color WeekendCellColor
        {
            get { return colorSettings[WeekendCellColorStr].Value; }
            set { colorSettings[WeekendCellColorStr].Value = value; }
        }
        public Color ClosedDayCellColor
        {
            get { return colorSettings[ClosedDayColorStr].Value; }
            set { colorSettings[ClosedDayColorStr].Value = value; }
        }

        public Color HGFullCellColor
        {
            get { return colorSettings[HGFullCellColorStr].Value; }
            set { colorSettings[HGFullCellColorStr].Value = value; }
        }
        public Color HGPartialCellColor
        {
            get { return colorSettings[HGPartialCellColorStr].Value; }
            set { colorSettings[HGPartialCellColorStr].Value = value; }
        }
        public Color HGOverflowCellColor
        {
            get { return colorSettings[HGOverflowCellColorStr].Value; }
            set { colorSettings[HGOverflowCellColorStr].Value = value; }
        }


        public Color FirstInBlockCellColor
        {
            get { return colorSettings[FirstInBlockCellColorStr].Value; }
            set { colorSettings[FirstInBlockCellColorStr].Value = value; }
        }
        public Color SecondInBlockCellColor
        {
            get { return colorSettings[SecondInBlockCellColorStr].Value; }
            set { colorSettings[SecondInBlockCellColorStr].Value = value; }
        }
        public Color ThirdInBlockkCellColor
        {
            get { return colorSettings[ThirdInBlockkCellColorStr].Value; }
            set { colorSettings[ThirdInBlockkCellColorStr].Value = value; }
        }
        public Color LastInBlockCellColor
        {
            get { return colorSettings[LastInBlockCellColorStr].Value; }
            set { colorSettings[LastInBlockCellColorStr].Value = value; }
        }

        public PlanningGridTrailerStyle ApprovedMpStyle
        {
            get { return trailerStyleSettings[ApprovedMpStyleStr].Value; }
            set { trailerStyleSettings[ApprovedMpStyleStr].Value = value; }
        }
        public PlanningGridTrailerStyle ReservedMpStyle
        {
            get { return trailerStyleSettings[ReservedMpStyleStr].Value; }
            set { trailerStyleSettings[ReservedMpStyleStr].Value = value; }
        }
        public PlanningGridTrailerStyle BlockedMpStyle
        {
            get { return trailerStyleSettings[BlockedMpStyleStr].Value; }
            set { trailerStyleSettings[BlockedMpStyleStr].Value = value; }
        }
        public PlanningGridTrailerStyle OnAirMpStyle
        {
            get { return trailerStyleSettings[OnAirMpStyleStr].Value; }
            set { trailerStyleSettings[OnAirMpStyleStr].Value = value; }
        }
        public PlanningGridTrailerStyle MpReadOnlyStyle
        {
            get { return trailerStyleSettings[MpReadOnlyStyleStr].Value; }
            set { trailerStyleSettings[MpReadOnlyStyleStr].Value = value; }
        }

        /// <summary>
        /// Returns the built-in value from defaultSettingsValues, never the user's current colour;
        /// a missing key would throw KeyNotFoundException.
        /// </summary>
        public Color DefaultFullCellColor
        {
            get { return (Color)defaultSettingsValues[FullCellColorStr]; }
        }
        public Color DefaultFullCellOutlineColor
        {
            get { return (Color)defaultSettingsValues[FullCellOutlineColorStr]; }
        }
        public Color DefaultPartialCellColor
        {
            get { return (Color)defaultSettingsValues[PartialCellColorStr]; }
        }
        public Color DefaultEmptyCellColor
        {
            get { return (Color)defaultSettingsValues[EmptyCellColorStr]; }
        }
        public Color DefaultDisabledCellColor
        {
            get { return (Color)defaultSettingsValues[DisabledCellColorStr]; }
        }
        public Color DefaultConflictColor
        {
            get { return (Color)defaultSettingsValues[ConflictColorStr]; }
        }
        public Color DefaultConflictVerticalSelectionColor
        {
            get { return (Color)defaultSettingsValues[ConflictVerticalSectionColorStr]; }
        }
        public Color DefaultConflictVerticalSelectionBackColor
        {
            get { return (Color)defaultSettingsValues[ConflictVerticalSectionBackColorStr]; }
        }
        public Color DefaultCommaColor
        {
            get { return (Color)defaultSettingsValues[CommaColorStr]; }
        }
        public Color DefaultManagerVersionColor
        {
            get { return (Color)defaultSettingsValues[ManagerVersionColorStr]; }
        }
        public Color DefaultTrafficManagerVersionColor
        {
            get { return (Color)defaultSettingsValues[TrafficManagerVersionColorStr]; }
        }
        public Color DefaultWeekendCellColor
        {
            get { return (Color)defaultSettingsValues[WeekendCellColorStr]; }
        }
        public Color DefaultClosedDayCellColor
        {
            get { return (Color)defaultSettingsValues[ClosedDayColorStr]; }
        }

        public Color DefaultHGFullCellColor
        {
            get { return (Color)defaultSettingsValues[HGFullCellColorStr]; }
        }
        public Color DefaultHGPartialCellColor
        {
            get { return (Color)defaultSettingsValues[HGPartialCellColorStr]; }
        }
        public Color DefaultHGOverflowCellColor
        {
            get { return (Color)defaultSettingsValues[HGOverflowCellColorStr]; }
        }

        public Color DefaultFirstInBlockCellColor
        {
            get { return (Color)defaultSettingsValues[FirstInBlockCellColorStr];  }
        }
        public Color DefaultSecondInBlockCellColor
        {
            get { return (Color)defaultSettingsValues[SecondInBlockCellColorStr]; }
        }
        public Color DefaultThirdInBlockkCellColor
        {
            get { return (Color)defaultSettingsValues[ThirdInBlockkCellColorStr]; }
        }
        public Color DefaultLastInBlockCellColor
        {
            get { return (Color)defaultSettingsValues[LastInBlockCellColorStr];  }
        }

        /// <summary>
        /// Despite the Default prefix, this is a live setting: it reads and writes the current
        /// default trailer style in trailerStyleSettings, unlike the Default... properties that
        /// read the static table.
        /// </summary>
        public PlanningGridTrailerStyle DefaultTrailerStyle
        {
            get { return trailerStyleSettings[DefaultTrailerStyleStr].Value; }
            set { trailerStyleSettings[DefaultTrailerStyleStr].Value = value; }

        }

        public PlanningGridTrailerStyle ReleasedTrailerStyle
        {
            get { return trailerStyleSettings[ReleasedTrailerStyleStr].Value; }
            set { trailerStyleSettings[ReleasedTrailerStyleStr].Value = value; }
        }

        /// <summary>
        /// Reads the static table, so it returns the same object to every instance whatever the
        /// user has chosen.
        /// </summary>
        public PlanningGridTrailerStyle DefaultReleasedTrailerStyle
        {
            get { return (PlanningGridTrailerStyle)defaultSettingsValues[ReleasedTrailerStyleStr]; }
        }

        public PlanningGridTrailerStyle NotReleasedTrailerStyle
        {
            get { return trailerStyleSettings[NotReleasedTrailerStyleStr].Value; }
            set { trailerStyleSettings[NotReleasedTrailerStyleStr].Value = value; }
        }

        public PlanningGridTrailerStyle DefaultNotReleasedTrailerStyle
        {
            get { return (PlanningGridTrailerStyle)defaultSettingsValues[NotReleasedTrailerStyleStr]; }
        }

        public PlanningGridTrailerStyle BonusReleaseStyle
        {
            get { return trailerStyleSettings[BonusReleaseStyleStr].Value; }
            set { trailerStyleSettings[BonusReleaseStyleStr].Value = value; }
        }

        public PlanningGridTrailerStyle MediaPlanSpotsInTimeStateStyle
        {
            get { return trailerStyleSettings[MediaPlanSpotsInTimeStateStr].Value; }
            set { trailerStyleSettings[MediaPlanSpotsInTimeStateStr].Value = value; }
        }
        
        public PlanningGridTrailerStyle DefaultBonusReleaseStyle
        {
            get { return (PlanningGridTrailerStyle)defaultSettingsValues[BonusReleaseStyleStr]; }
        }

        public PlanningGridTrailerStyle DefaultMediaPlanSpotsInTimeStateStyle
        {
            get { return (PlanningGridTrailerStyle)defaultSettingsValues[MediaPlanSpotsInTimeStateStr]; }
        }

        public PlanningGridTrailerStyle DefaultApprovedMpStyle
        {
            get { return (PlanningGridTrailerStyle)defaultSettingsValues[ApprovedMpStyleStr]; }
        }
        public PlanningGridTrailerStyle DefaultReservedMpStyle
        {
            get { return (PlanningGridTrailerStyle)defaultSettingsValues[ReservedMpStyleStr]; }
        }
        public PlanningGridTrailerStyle DefaultBlockedMpStyle
        {
            get { return (PlanningGridTrailerStyle)defaultSettingsValues[BlockedMpStyleStr]; }
        }
        public PlanningGridTrailerStyle DefaultOnAirMpStyle
        {
            get { return (PlanningGridTrailerStyle)defaultSettingsValues[OnAirMpStyleStr]; }
        }
        public PlanningGridTrailerStyle DefaultMpReadOnlyStyle
        {
            get { return (PlanningGridTrailerStyle)defaultSettingsValues[MpReadOnlyStyleStr]; }
        }

        #endregion


        /// <summary>
        /// Getter and setter go through the group's indexer, so the key must be one of the three
        /// names added in the constructor. Bindings change by replacing the whole list.
        /// </summary>
        public ImmutableList<MouseButtonInfo> AddSelectionButtons
        {
			get 
			{
                return mouseSettings[AddSelectionButtonStr].Value;
			}
			set
			{
				mouseSettings[AddSelectionButtonStr].Value = value;
			}
        }

        public ImmutableList<MouseButtonInfo> NewSelectionButtons
		{
			get 
			{
                return mouseSettings[NewSelectionButtonStr].Value;
			}
			set
			{
				mouseSettings[NewSelectionButtonStr].Value = value;
			}
		}

        public ImmutableList<MouseButtonInfo> BeginDragDropButtons
		{
			get 
			{
                return mouseSettings[BeginDragDropButtonStr].Value;
			}
			set
			{
				mouseSettings[BeginDragDropButtonStr].Value = value;
			}
		}

        /// <summary>
        /// Click bindings work the same way through clickSettings, keyed by the four click names
        /// added in the constructor.
        /// </summary>
        public ImmutableList<MouseClickInfo> ContextMenuButtons
		{
			get
			{
                return clickSettings[ContextMenuClickStr].Value;
			}
			set
			{
				clickSettings[ContextMenuClickStr].Value = value;
			}
		}

        public ImmutableList<MouseClickInfo> AddTrailerButtons
		{
			get
			{
				return clickSettings[AddTrailerClickStr].Value;
			}
			set
			{
				clickSettings[AddTrailerClickStr].Value = value;
			}
		}

        public ImmutableList<MouseClickInfo> SetPhonogramReleasedClick
        {
            get { return clickSettings[SetPhonogramReleasedClickStr].Value; }
            set { clickSettings[SetPhonogramReleasedClickStr].Value = value; }
        }

        /// <summary>
        /// Returns the object held in the static table, shared by every instance, not the user's
        /// current binding.
        /// </summary>
        public ImmutableList<MouseClickInfo> DefaultSetPhonogramReleasedClick
        {
            get { return (ImmutableList<MouseClickInfo>)defaultSettingsValues[SetPhonogramReleasedClickStr]; }
        }

        public ImmutableList<MouseClickInfo> SetPhonogramNotReleasedClick
        {
            get { return clickSettings[SetPhonogramNotReleasedClickStr].Value; }
            set { clickSettings[SetPhonogramNotReleasedClickStr].Value = value; }
        }

        public ImmutableList<MouseClickInfo> DefaultSetPhonogramNotReleasedClick
        {
            get { return (ImmutableList<MouseClickInfo>)defaultSettingsValues[SetPhonogramNotReleasedClickStr]; }
        }

        /// <summary>
        /// Scans the column settings in order and returns the first horizontal column of the
        /// requested type. When none matches, it returns a new default column that is not in the
        /// list, so changes made to that column are neither kept nor saved.
        /// </summary>
        public IAdvertisingGridColumn GetHorizontalGridColumnByType(HorizontalGridColumn gridType)
        {
            foreach (IAdvertisingGridColumn column in AdvertisingGridColumnSettings)
            {
                if (column is AdvertisingHorizontalGridColumn)
                {
                    AdvertisingHorizontalGridColumn currentColumn = (AdvertisingHorizontalGridColumn)column;
                    if (currentColumn.GridColumnType == gridType)
                    {
                        return column;
                    }
                }
            }
            return new AdvertisingHorizontalGridColumn();
        }

        /// <summary>
        /// Same search for vertical columns, with the same detached default when nothing matches.
        /// </summary>
        public IAdvertisingGridColumn GetVerticalGridColumnByType(VerticalGridColumn gridType)
        {
            foreach (IAdvertisingGridColumn column in AdvertisingGridColumnSettings)
            {
                if (column is AdvertisingVerticalGridColumn)
                {
                    AdvertisingVerticalGridColumn currentColumn = (AdvertisingVerticalGridColumn)column;
                    if (currentColumn.GridColumnType == gridType)
                    {
                        return column;
                    }
                }
            }
            return new AdvertisingVerticalGridColumn();
        }

        /// <summary>
        /// Null assignments are ignored and the previous list stays, so this property cannot clear
        /// the columns.
        /// </summary>
        public ImmutableList<IAdvertisingGridColumn> AdvertisingGridColumnSettings
        {
            get
            {
                return advertisingGridColumn[AGColumnSettingsStr].Value;
            }
            set
            {
                if (value == null)
                    return;
                advertisingGridColumn[AGColumnSettingsStr].Value = value;
            }
        }

        /// <summary>
        /// Local-only, like the scales: read from and written to settingsNode only.
        /// </summary>
        public int AdvertisingVerticalGridCellWidth
        {
            get { return advertisingVerticalGridCellWidth.Value; }
            set { advertisingVerticalGridCellWidth.Value = value; }
        }

        /// <summary>
        /// Null is ignored here as well; the list's items are what SetActiveDoubleClickAction
        /// changes.
        /// </summary>
        public ImmutableList<DoubleClickAction> DoubleClickActionSettings
        {
            get
            {
                return doubleClickActionList[DoubleClickActionsStr].Value;
            }
            set
            {
                if (value == null)
                    return;
                doubleClickActionList[DoubleClickActionsStr].Value = value;
            }
        }

        /// <summary>
        /// Returns the first action flagged UseAction, or NoneAction when none is flagged. For the
        /// constructor's default list, that is NoneAction itself.
        /// </summary>
        public DoubleClickActions GetActiveDoubleClickAction()
        {
            foreach (DoubleClickAction action in DoubleClickActionSettings)
            {
                if (action.UseAction)
                    return action.Action;
            }
            return DoubleClickActions.NoneAction;
        }

        /// <summary>
        /// Flags the requested action and clears every other flagged one by changing the items in
        /// place. The list is not replaced, so the setting's Value setter is not called. If the
        /// requested action is not in the list, every entry ends up cleared and
        /// GetActiveDoubleClickAction then returns NoneAction.
        /// </summary>
        public void SetActiveDoubleClickAction(DoubleClickActions activeAction)
        {
            foreach (DoubleClickAction action in DoubleClickActionSettings)
            {
                if (action.Action != activeAction && action.UseAction)
                {
                    action.UseAction = false;
                }
                else if (action.Action == activeAction)
                {
                    action.UseAction = true;
                }
            }
        }

        /// <summary>
        /// Null is ignored, keeping the current operations list.
        /// </summary>
        public ImmutableList<CommitedOperation> CommitedOperationGroup
        {
            get { return commitedOperationGroup[CommitedOperationSettingsStr].Value; }
            set
            {
                if (value == null)
                    return;
                commitedOperationGroup[CommitedOperationSettingsStr].Value = value;
            }
        }

        /// <summary>
        /// Linear search that returns null when no entry has that operation, so callers must check
        /// the result.
        /// </summary>
        public CommitedOperation GetCommitedOperationByType(CommitedOperations currentOperation)
        {
            foreach (CommitedOperation operation in CommitedOperationGroup)
            {
                if (operation.CommitedOperations == currentOperation)
                    return operation;
            }
            return null;
        }

        /// <summary>
        /// Converts the older id list on first read. When no user attribute settings exist but ids
        /// do, each id becomes an entry with CheckConflicts true and DisallowConflicts false; ids
        /// [5, 9], for example, give two such entries. The result is stored back, so later reads
        /// and Save see the new form. The setter accepts null, which makes the next read convert
        /// again.
        /// </summary>
        public ImmutableList<UserAttributeSetting> UserAttributeSettings
        {
            get
            {
                if (userAttributeSettings.Value == null && checkedAttributesConflictsSetting.Value != null)
                {
                    List<UserAttributeSetting> settinglist = new List<UserAttributeSetting>();

                    foreach (int attributeid in checkedAttributesConflictsSetting.Value)
                    {
                        UserAttributeSetting newattrsetting = new UserAttributeSetting
                        {
                            AttributeId = attributeid,
                            CheckConflicts = true,
                            DisallowConflicts = false
                        };

                        settinglist.Add(newattrsetting);
                    }

                    userAttributeSettings.Value = new ImmutableList<UserAttributeSetting>(settinglist); 
                }

                return userAttributeSettings.Value;
            }
            set
            {
                userAttributeSettings.Value = value;
            }
        }

        /// <summary>
        /// Null is ignored, keeping the current list; the visible-conflict, logbook, static-block,
        /// shortcut and region setters below follow the same rule.
        /// </summary>
        public ImmutableList<ConflictValue> ClosedDayPossibleConflicts
        {
            get
            {
                return closedDayPossibleConflicts.Value;
            }
            set
            {
                if (value == null)
                    return;
                closedDayPossibleConflicts.Value = value; 
            }
        }


        public ImmutableList<ConflictValue> VisibleConflicts
        {
            get
            {
                return visibleConflicts.Value;
            }
            set
            {
                if (value == null)
                    return;
                visibleConflicts.Value = value;
            }
        }

        public ImmutableList<LogbookAction> LogbookActions
        {
            get
            {
                return logbookActions.Value;
            }
            set
            {
                if (value == null)
                    return;
                logbookActions.Value = value;
            }
        }

        /// <summary>
        /// Together with Load's null correction, this keeps the list from becoming null through
        /// this property.
        /// </summary>
        public ImmutableList<StaticBlock> StaticSpotsInBlock
        {
            get
            {
                return staticSpotsInBlock.Value;
            }
            set
            {
                if (value == null)
                    return;
                staticSpotsInBlock.Value = value;
            }
        }

        /// <summary>
        /// The getter and setter go through the shortCuts group, which holds only the single
        /// ShortCutsStr entry.
        /// </summary>
        public ImmutableList<MpShortcut> ShortCuts
        {
            get
            {
                return shortCuts[ShortCutsStr].Value;
            }
            set
            {
                if (value == null)
                    return;
                shortCuts[ShortCutsStr].Value = value;
            }
        }

        /// <summary>
        /// regionItems has no table default, so before any stored value arrives it holds whatever a
        /// new Setting holds.
        /// </summary>
        public ImmutableList<RegionItem> RegionItems
        {
            get
            {
                return regionItems.Value;
            }
            set
            {
                if (value == null)
                    return;
                regionItems.Value = value;
            }
        }

        public TrailerPlacementMethod DefaultSpotPosition
        {
            get { return defaultSpotPosition.Value; }
            set { defaultSpotPosition.Value = value; }
        }
		#endregion

		/// <summary>
		/// Builds a fresh instance, so every setting starts from the constructor's defaults, then
		/// overwrites them in a fixed order. Database settings come first, then local values and
		/// groups when settingsNode is given, then list completion and the name-counter conversion,
		/// which run either way. Apart from the name counter, the corrections made here reach
		/// storage only when Save is called.
		/// </summary>
		public static MediaPlannerComponentSettings Load(MediaPlanDBAccessor dbAccessor, ExternalSettings settingsNode)
		{
			MediaPlannerComponentSettings settings = new MediaPlannerComponentSettings();

            // Each LoadSetting may replace the field with the database's Setting object, which is
            // why the fields are passed by ref. A failed read is logged and leaves the
            // constructor's setting in place.
            settings.LoadSetting(ref settings.minNonRepeatableInterval, dbAccessor);			
			settings.LoadSetting(ref settings.voiceRepeatCheck, dbAccessor);
			settings.LoadSetting(ref settings.lengthOverflowCheck, dbAccessor);
            settings.LoadSetting(ref settings.notEmptyBlockOverflowLenghtCheck, dbAccessor);
			settings.LoadSetting(ref settings.currencyName, dbAccessor);
			settings.LoadSetting(ref settings.mpNameTemplate, dbAccessor);
            settings.LoadSetting(ref settings.severalSpotsInBlockState, dbAccessor);
			settings.LoadSetting(ref settings.phLabelsExists, dbAccessor);
			settings.LoadSetting(ref settings.useStaticSpotsInBlockCheck, dbAccessor);
			settings.LoadSetting(ref settings.activityCategoryCheck, dbAccessor);
			settings.LoadSetting(ref settings.simplifiedMediaPlanStateCheck, dbAccessor);
            settings.LoadSetting(ref settings.simplifiedMediaPlanModeCheck, dbAccessor);
            settings.LoadSetting(ref settings.hideIgnoredMediaPlans, dbAccessor);
			settings.LoadSetting(ref settings.disableEqualsMediaPlanNameCheck, dbAccessor);
			settings.LoadSetting(ref settings.lastClosedDay, dbAccessor);
            settings.LoadSetting(ref settings.defaultPhonogramDuration, dbAccessor);
            settings.LoadSetting(ref settings.defaultDirectInclusionDuration, dbAccessor);
            settings.LoadSetting(ref settings.defaultInnerPhonogramDuration, dbAccessor);
            settings.LoadSetting(ref settings.defaultPeridDelayForBill, dbAccessor);

            // userAttributeSettings is read alongside the older id list. The UserAttributeSettings
            // getter later decides between them, converting the ids only if the newer setting is
            // still null.
            settings.LoadSetting(ref settings.userAttributeSettings, dbAccessor);
            settings.LoadSetting(ref settings.checkedAttributesConflictsSetting, dbAccessor);
            settings.LoadSetting(ref settings.closedDayPossibleConflicts, dbAccessor);

            settings.LoadSetting(ref settings.logbookEnableCheck, dbAccessor);
            settings.LoadSetting(ref settings.phonogramBroadcastNotEqualsToBlockBroadcast, dbAccessor);
            settings.LoadSetting(ref settings.phWithBroadcastInBlockWithoutBroadcast, dbAccessor);
            settings.LoadSetting(ref settings.phWithoutBroadcastInBlockWithBroadcast, dbAccessor);
            settings.LoadSetting(ref settings.spotsWithSamePositions, dbAccessor);
            settings.LoadSetting(ref settings.logbookActions, dbAccessor);

            settings.LoadSetting(ref settings.regionItems, dbAccessor);
            settings.LoadSetting(ref settings.oneClientConflictCheck, dbAccessor);
            settings.LoadSetting(ref settings.staticSpotsInBlock, dbAccessor);
            settings.LoadSetting(ref settings.visibleConflicts, dbAccessor);
            settings.LoadSetting(ref settings.disallowAddSpotToOverflowBlock, dbAccessor);
            settings.LoadSetting(ref settings.disallowChangeStateToReservedWithOverflowBlock, dbAccessor);
            settings.LoadSetting(ref settings.mediaPlanReadOnlyStatuses, dbAccessor);

            settings.LoadSetting(ref settings.mediaplanNameAutoGenerate, dbAccessor);

            settings.LoadSetting(ref settings.billNameAutoGenerate, dbAccessor);

            settings.LoadSetting(ref settings.occupationTimeExtendedInfo, dbAccessor);

            settings.LoadSetting(ref settings.mediaPlanCalculateBalanceStatuses, dbAccessor);

            // Replacing the field with the returned Setting brings whatever Enabled flag it
            // carries, which is what VatEnabled reads.
            settings.LoadSetting(ref settings.vatValue, dbAccessor);

            settings.LoadSetting(ref settings.mediaplanPeriodBySpotsPositions, dbAccessor);

            settings.LoadSetting(ref settings.roundPrecission, dbAccessor);
            settings.LoadSetting(ref settings.precissionType, dbAccessor);

            settings.LoadSetting(ref settings.importExcelStartCellAddress, dbAccessor);
            settings.LoadSetting(ref settings.importExcelSelectSheet, dbAccessor);

            settings.LoadSetting(ref settings.defaultSpotPosition, dbAccessor);

            object value;


            // Local-only values: each is read under "MediaPlanLocalSettings\<key>" and assigned
            // only when the node returns something, so missing keys keep the constructor's values.
            if (settingsNode != null)
            {
                value = settingsNode.GetValue(string.Format("{0}\\{1}", SettingsPath, LogbookPathStr));
                if (value != null)
                    settings.logbookPath.Value = Convert.ToString(value);

                value = settingsNode.GetValue(string.Format("{0}\\{1}", SettingsPath, MediaPlanDefaultPeriodViewStr));
                if (value != null)
                    settings.defaultPeriodView = Convert.ToInt32(value);
                // 0 is treated as no usable view and becomes 1: an absent value or a stored 0
                // gives 1, and a stored 3 stays 3. This runs only inside this block, so with no
                // settingsNode the field stays 0.
                if (settings.defaultPeriodView == 0)
                    settings.defaultPeriodView = 1;

                value = settingsNode.GetValue(string.Format("{0}\\{1}", SettingsPath, AlphaIdentifierStr));
                // Save writes this flag as 0 or 1 through Convert.ToInt32, and it is read back
                // here through Convert.ToBoolean.
                if (value != null)
                    settings.AlphaIdentifierCheck = Convert.ToBoolean(value);

                value = settingsNode.GetValue(string.Format("{0}\\{1}", SettingsPath, HorizontalGridScaleIdentifierStr));
                if (value != null)
                    settings.HorizontalGridScaleValue = Convert.ToSingle(value);

                value = settingsNode.GetValue(string.Format("{0}\\{1}", SettingsPath, FillingProgressScaleStr));
                if (value != null)
                    settings.FillingProgressScale = Convert.ToSingle(value);

                value = settingsNode.GetValue(string.Format("{0}\\{1}", SettingsPath, FillingProgressEnabledStr));
                if (value != null)
                    settings.FillingProgressEnabled = Convert.ToBoolean(value);

                value = settingsNode.GetValue(string.Format("{0}\\{1}", SettingsPath, VGCellWidthStr));
                if (value != null)
                    settings.AdvertisingVerticalGridCellWidth = Convert.ToInt32(value);



                // Each group replaces its settings from the node or falls back to the table
                // default. Invalid base64, empty data or a SerializationException also give the
                // default, and any other error is logged and leaves the setting as it was.
                settings.colorSettings.Load(settingsNode);
                settings.mouseSettings.Load(settingsNode);
                settings.clickSettings.Load(settingsNode);
                settings.trailerStyleSettings.Load(settingsNode);
                settings.shortCuts.Load(settingsNode);
                settings.commitedOperationGroup.Load(settingsNode);
                settings.doubleClickActionList.Load(settingsNode);

                // The default columns are copied before the group is loaded. Any default column
                // whose GridColumnTypeInt is absent from the loaded list is then appended, so
                // columns in the default layout appear even when a stored layout lacks them.
                // Matching uses GridColumnTypeInt alone.
                List<IAdvertisingGridColumn> defaultSettings = new List<IAdvertisingGridColumn>(settings.AdvertisingGridColumnSettings);
                settings.advertisingGridColumn.Load(settingsNode);
                List<IAdvertisingGridColumn> newSettings = new List<IAdvertisingGridColumn>(settings.AdvertisingGridColumnSettings);

                foreach (IAdvertisingGridColumn column in defaultSettings)
                {
                    if (!newSettings.Exists(x=> { return x.GridColumnTypeInt == column.GridColumnTypeInt; }))
                        newSettings.Add(column);
                }
                // Assigned through the property; its null check cannot trigger because a new list
                // is always built here.
                settings.AdvertisingGridColumnSettings = new ImmutableList<IAdvertisingGridColumn>(newSettings);


                // Adds a new MpShortcut for every ShortCutType the stored list has no entry for,
                // matched by its ShortcutByType predicate. Stored shortcuts keep their own values.
                List<MpShortcut> mpShortcutSettings = new List<MpShortcut>(settings.shortCuts[ShortCutsStr].Value.ToArray());
                foreach (ShortCutType value1 in Enum.GetValues(typeof(ShortCutType)))
                {
                    MpShortcut currShortCut = new MpShortcut(value1);
                    MpShortcut foundShortCut = mpShortcutSettings.Find(currShortCut.ShortcutByType);
                    if (foundShortCut == null)
                        mpShortcutSettings.Add(currShortCut);
                }
                settings.shortCuts[ShortCutsStr].Value = new ImmutableList<MpShortcut>(mpShortcutSettings);


                // These flags and the report settings are local-only. Save writes the flags and
                // the save type as ints, which are read back here through Convert.ToBoolean and a
                // cast of Convert.ToInt32.
                value = settingsNode.GetValue(string.Format("{0}\\{1}", SettingsPath, CascadeMediaplanSelectionStr));
                if (value != null)
                    settings.CascadeMediaplanSelection = Convert.ToBoolean(value);

                value = settingsNode.GetValue(string.Format("{0}\\{1}", SettingsPath, BackgroundColorFromAttributeStr));
                if (value != null)
                    settings.BackgroundColorFromAttribute = Convert.ToBoolean(value);

                value = settingsNode.GetValue(string.Format("{0}\\{1}", SettingsPath, SplitGridByHourStr));
                if (value != null)
                    settings.SplitGridByHour = Convert.ToBoolean(value);

                value = settingsNode.GetValue(string.Format("{0}\\{1}", SettingsPath, ReportCatalogStr));
                if (value != null)
                    settings.ReportCatalog = Convert.ToString(value);
            
                value = settingsNode.GetValue(string.Format("{0}\\{1}", SettingsPath, AutoOpenReportStr));
                if (value != null)
                    settings.AutoOpenReport = Convert.ToBoolean(value);

                value = settingsNode.GetValue(string.Format("{0}\\{1}", SettingsPath, ReportSaveTypeStr));
                if (value != null)
                    settings.ReportSaveType = (ReportSaveType)Convert.ToInt32(value);
            }
 
            //check other logbook actions after update
            List<LogbookAction> defaultLogbookSettings = new List<LogbookAction>(settings.logbookActions.Value.ToArray());
            // Completes the logbook list with every Actions value it lacks, each added disabled,
            // so after Load the list has an entry for each action. Stored entries keep their
            // flags.
            foreach (Actions action in Enum.GetValues(typeof(Actions)))
            {
                if (!defaultLogbookSettings.Exists(compareAction => compareAction.Action == action))
                {
                    defaultLogbookSettings.Add(new LogbookAction(action, false));
                }
            }

            // Assigned as a new ImmutableList rather than added to the stored one.
            settings.logbookActions.Value = new ImmutableList<LogbookAction>(defaultLogbookSettings);

            //This is corrective statement. Otherwise saving the setting will produce error later when trying to save empty list
            if(settings.staticSpotsInBlock.Value == null)
            {
                settings.staticSpotsInBlock.Value = new ImmutableList<StaticBlock>(new List<StaticBlock>());
            }

            if(settings.closedDayPossibleConflicts != null)
            {
                //update setting data with new conflict(-s) which (-s) possibly wasn't (-ere) contained in db setting while adding new conflict
                List<ConflictValue> defaultClosedDaysConflicts = new List<ConflictValue>(settings.closedDayPossibleConflicts.Value.ToArray());
                // Missing conflicts are added unchecked, while stored entries keep their flags.
                foreach (ConflictValue conflictItem in settings.supportedConflicts)
                {
                    if (!defaultClosedDaysConflicts.Exists(conflictValue => conflictValue.Conflict == conflictItem.Conflict))
                    {
                        defaultClosedDaysConflicts.Add(new ConflictValue(conflictItem.Conflict, false));
                    }
                }
                settings.closedDayPossibleConflicts.Value = new ImmutableList<ConflictValue>(defaultClosedDaysConflicts);
            }

            // Converts the obsolete auto-name flag. The next name from the database is parsed as
            // an int, lowered by one and clamped at 0, then saved as the template counter. The
            // template becomes "<COUNTER>" and the flag is cleared in memory. For "42" the counter
            // becomes 41; for a non-numeric name or "0" it becomes 0.
            if (settings.MediaplanNameAutoGenerate)
            {
                int lastName;
                if (!int.TryParse(dbAccessor.GetNextMediaplanName(), out lastName))
                    lastName = 0;
                lastName--;
                if (lastName < 0)
                    lastName = 0;
                // Saved immediately, unlike the template and flag changes below, which reach the
                // database only on the next Save.
                settings.SaveMediaPlanNameTemplateCounter(dbAccessor, lastName);

                settings.MpNameTemplate = "<COUNTER>";
                settings.MediaplanNameAutoGenerate = false;
            }
            return settings;
		}
		
		/// <summary>
		/// Writes the database-backed settings, then, only when a node is given, the local values
		/// and every group. Booleans go to the node as 0 or 1 and grouped values as base64 text. An
		/// exception from UpdateSetting or from serialising a group is not caught here and stops
		/// the remaining writes.
		/// </summary>
		public void Save(MediaPlanDBAccessor dbAccessor, ExternalSettings settingsNode)
		{
            // The interval and check settings go through their public properties, which return the
            // Setting objects themselves.
            dbAccessor.UpdateSetting(MinNonRepeatableInterval);
			dbAccessor.UpdateSetting(VoiceRepeatCheck);
			dbAccessor.UpdateSetting(LengthOverflowCheck);
            dbAccessor.UpdateSetting(NotEmptyBlockOverflowLenghtCheck);
            dbAccessor.UpdateSetting(currencyName);
			dbAccessor.UpdateSetting(mpNameTemplate);
            dbAccessor.UpdateSetting(severalSpotsInBlockState);
			dbAccessor.UpdateSetting(phLabelsExists);
			dbAccessor.UpdateSetting(useStaticSpotsInBlockCheck);
			dbAccessor.UpdateSetting(activityCategoryCheck);
			dbAccessor.UpdateSetting(simplifiedMediaPlanStateCheck);
            dbAccessor.UpdateSetting(simplifiedMediaPlanModeCheck);
            dbAccessor.UpdateSetting(hideIgnoredMediaPlans);
			dbAccessor.UpdateSetting(disableEqualsMediaPlanNameCheck);
			dbAccessor.UpdateSetting(lastClosedDay);
            dbAccessor.UpdateSetting(defaultPhonogramDuration);
            dbAccessor.UpdateSetting(defaultDirectInclusionDuration);
            dbAccessor.UpdateSetting(defaultInnerPhonogramDuration);
            dbAccessor.UpdateSetting(defaultPeridDelayForBill);

            dbAccessor.UpdateSetting(userAttributeSettings);
            dbAccessor.UpdateSetting(closedDayPossibleConflicts);

            dbAccessor.UpdateSetting(logbookEnableCheck);
            dbAccessor.UpdateSetting(phonogramBroadcastNotEqualsToBlockBroadcast);
            dbAccessor.UpdateSetting(phWithBroadcastInBlockWithoutBroadcast);
            dbAccessor.UpdateSetting(phWithoutBroadcastInBlockWithBroadcast);
            dbAccessor.UpdateSetting(spotsWithSamePositions);
            dbAccessor.UpdateSetting(logbookActions);
            dbAccessor.UpdateSetting(regionItems);
            dbAccessor.UpdateSetting(oneClientConflictCheck);
            dbAccessor.UpdateSetting(staticSpotsInBlock);
            dbAccessor.UpdateSetting(visibleConflicts);
            dbAccessor.UpdateSetting(disallowAddSpotToOverflowBlock);
            dbAccessor.UpdateSetting(disallowChangeStateToReservedWithOverflowBlock);
            dbAccessor.UpdateSetting(mediaPlanReadOnlyStatuses);

            dbAccessor.UpdateSetting(mediaplanNameAutoGenerate);

            dbAccessor.UpdateSetting(billNameAutoGenerate);

            dbAccessor.UpdateSetting(occupationTimeExtendedInfo);

            dbAccessor.UpdateSetting(mediaPlanCalculateBalanceStatuses);

            dbAccessor.UpdateSetting(vatValue);

            dbAccessor.UpdateSetting(mediaplanPeriodBySpotsPositions);

            dbAccessor.UpdateSetting(roundPrecission);
            dbAccessor.UpdateSetting(precissionType);

            dbAccessor.UpdateSetting(importExcelStartCellAddress);
            dbAccessor.UpdateSetting(importExcelSelectSheet);

            dbAccessor.UpdateSetting(defaultSpotPosition);

            // Without a node, local-only values and groups are not written at all; whatever Load
            // read for them stays only in memory.
            if (settingsNode == null)
                return;

            settingsNode.SetValue(string.Format("{0}\\{1}", SettingsPath, MediaPlanDefaultPeriodViewStr), this.defaultPeriodView);
            settingsNode.SetValue(string.Format("{0}\\{1}", SettingsPath, LogbookPathStr), logbookPath.Value);
            // Booleans are written as 0 or 1, while floats and ints are written as their own
            // types.
            settingsNode.SetValue(string.Format("{0}\\{1}", SettingsPath, AlphaIdentifierStr), Convert.ToInt32(alphaIdentifierCheck.Value));
            settingsNode.SetValue(string.Format("{0}\\{1}", SettingsPath, HorizontalGridScaleIdentifierStr), horizontalGridScaleValue.Value);
            settingsNode.SetValue(string.Format("{0}\\{1}", SettingsPath, FillingProgressScaleStr), fillingProgressScale.Value);
            settingsNode.SetValue(string.Format("{0}\\{1}", SettingsPath, FillingProgressEnabledStr), fillingProgressEnabled.Value);
            settingsNode.SetValue(string.Format("{0}\\{1}", SettingsPath, VGCellWidthStr), advertisingVerticalGridCellWidth.Value);

            // Each group writes all its entries, including those still at their defaults.
            colorSettings.Save(settingsNode);
            mouseSettings.Save(settingsNode);
            clickSettings.Save(settingsNode);
            trailerStyleSettings.Save(settingsNode);
            shortCuts.Save(settingsNode);
            advertisingGridColumn.Save(settingsNode);
            commitedOperationGroup.Save(settingsNode);
            doubleClickActionList.Save(settingsNode);

            settingsNode.SetValue(string.Format("{0}\\{1}", SettingsPath, CascadeMediaplanSelectionStr), Convert.ToInt32(cascadeMediaplanSelection.Value));
            settingsNode.SetValue(string.Format("{0}\\{1}", SettingsPath, BackgroundColorFromAttributeStr), Convert.ToInt32(backgroundColorFromAttribute.Value));
            settingsNode.SetValue(string.Format("{0}\\{1}", SettingsPath, SplitGridByHourStr), Convert.ToInt32(splitGridByHour.Value));
            // The report catalog goes through its property; the other values read the Setting
            // fields directly.
            settingsNode.SetValue(string.Format("{0}\\{1}", SettingsPath, ReportCatalogStr), this.ReportCatalog);
            settingsNode.SetValue(string.Format("{0}\\{1}", SettingsPath, AutoOpenReportStr), Convert.ToInt32(autoOpenReport.Value));
            settingsNode.SetValue(string.Format("{0}\\{1}", SettingsPath, ReportSaveTypeStr), Convert.ToInt32(reportSaveType.Value));
		}
		/// <summary>
		/// Name-keyed collection of settings sharing one value type. Add throws on a repeated name,
		/// and the indexer throws KeyNotFoundException for an unknown one. The node methods store
		/// each value as BinaryFormatter output in base64 under SettingsPath. owner gives the
		/// database methods the owning instance's LoadSetting, so Changed forwarding applies to
		/// settings loaded that way.
		/// </summary>
		private class SettingGroup<T>
        {
            private readonly Dictionary<string, Setting<T>> settings;
            private readonly MediaPlannerComponentSettings owner;

            public SettingGroup(MediaPlannerComponentSettings owner)
            {
                this.settings = new Dictionary<string, Setting<T>>();
                this.owner = owner;
            }

            public void Add(Setting<T> setting)
            {
                settings.Add(setting.Name, setting);
            }

            public Setting<T> this[string settingName]
            {
                get { return settings[settingName]; }
            }

            /// <summary>
            /// Copies the keys first so the loop can write each setting back into the dictionary
            /// without enumerating the dictionary at the same time.
            /// </summary>
            public void Load(MediaPlanDBAccessor dbAccessor)
            {
                List<string> names = new List<string>(settings.Keys);
                foreach (string name in names)
                {
                    Setting<T> setting = settings[name];
                    owner.LoadSetting(ref setting, dbAccessor);
                    settings[name] = setting;
                }
            }

            /// <summary>
            /// For each grouped setting, a stored value marks it Enabled and is decoded, and any
            /// exception from decoding is logged. With no stored value the table default is
            /// applied; names without one, such as ShortCutsStr, keep the constructor's value.
            /// </summary>
            public void Load(ExternalSettings settingsNode)
            {
                List<string> names = new List<string>(settings.Keys);
                foreach (string name in names)
                {
                    Setting<T> setting = settings[name];
                    // Same path form as the single local values, for example
                    // "MediaPlanLocalSettings\fullCellColor".
                    object loadValue = settingsNode.GetValue(string.Format("{0}\\{1}", SettingsPath, setting.Name));
                    if (loadValue != null)
                    {
                        // Enabled is set before decoding, so it stays true even when decoding
                        // fails and the default or old value is kept.
                        setting.Enabled = true;
                        try
                        {
                            Deserialize(ref setting, loadValue);
                        }
                        catch (Exception e)
                        {
                            DebugLog.DoDbgLog("MEDIA_PLANNER", "MSG", e.Message, EVT_LOG_TYPE.EVT_LOG_TYPE_ERROR_LOGIC);
                        }
                    }
                    else
                    {
                        object defaultValue;
                        if (MediaPlannerComponentSettings.defaultSettingsValues.TryGetValue(setting.Name, out defaultValue))
                        {
                            setting.Value = (T)defaultValue;
                        }
                    }
                }
            }

            /// <summary>
            /// Falls back to the table default in three cases: the text is not valid base64 (the
            /// exception is swallowed and the bytes stay null), it decodes to nothing (an empty
            /// string gives an empty array), or BinaryFormatter throws SerializationException.
            /// Other failures, such as a decoded object failing the (T) cast, leave this method and
            /// are logged by Load.
            /// </summary>
            private void Deserialize(ref Setting<T> setting, object serializeValue)
            {
                byte[] valueBytes = null;
                try
                {
                    string base64Object = Convert.ToString(serializeValue);
                    valueBytes = Convert.FromBase64String(base64Object);
                }
                catch 
                {
                }
                if (valueBytes == null || (valueBytes != null && valueBytes.Length == 0))//value wasn't save - pass default value
                {
                    object defaultValue;
                    if (MediaPlannerComponentSettings.defaultSettingsValues.TryGetValue(setting.Name, out defaultValue))
                    {
                        setting.Value = (T)defaultValue;
                    }
                }
                else
                {
                    using (MemoryStream ms = new MemoryStream(valueBytes))
                    {
                        BinaryFormatter bf = new BinaryFormatter();
                        try
                        {
                            setting.Value = (T)bf.Deserialize(ms);
                        }
                        catch (SerializationException)
                        {
                            object defaultValue;
                            if (MediaPlannerComponentSettings.defaultSettingsValues.TryGetValue(setting.Name, out defaultValue))
                            {
                                setting.Value = (T)defaultValue;
                            }
                            return;
                        }
                    }
                }
            }

            public void Save(MediaPlanDBAccessor dbAccessor)
            {
                foreach (Setting<T> setting in settings.Values)
                {
                    dbAccessor.UpdateSetting(setting);
                }
            }

            /// <summary>
            /// Serialises each value with BinaryFormatter and stores it as base64 text under
            /// SettingsPath\&lt;name&gt;. Every value's type must be serialisable by
            /// BinaryFormatter, or SerializationException stops the loop.
            /// </summary>
            public void Save(ExternalSettings settingsNode)
            {
                // Enumerates settings.Values, so writes follow the dictionary's enumeration order,
                // not the constructor's name list.
                foreach (Setting<T> setting in settings.Values)
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        BinaryFormatter bf = new BinaryFormatter();
                        bf.Serialize(ms, setting.Value);
                        string objectStr = Convert.ToBase64String(ms.ToArray());
                        settingsNode.SetValue(string.Format("{0}\\{1}", SettingsPath, setting.Name), objectStr);
                    }
                }
            }
        }

		/// <summary>
		/// Asks the database for a setting of this name and, when one comes back, replaces the
		/// caller's setting object with it. The Changed handler is added last, so an exception
		/// anywhere above is logged and leaves the setting without forwarding. Calling this twice
		/// on the same setting adds a second handler.
		/// </summary>
		private void LoadSetting<T>(ref Setting<T> setting, MediaPlanDBAccessor dbAccessor)
        {
            try
            {
                Setting<T> dbValue = dbAccessor.GetSetting<T>(setting.Name);
				if(dbValue != null)
				{
					// A stored value that can no longer be deserialized comes back null; the
					// setting then keeps the value it was made with.
					if(dbValue.Value == null)
						dbValue.Value = setting.Value;
					setting = dbValue;
				}
				
				object defaultValue;
				// An Id of -1 marks a setting the database did not supply, either because nothing
				// came back or because the returned setting has that Id. For those, the table
				// default replaces even a value set in the constructor; for example, currencyName
				// with no stored row is reset to the culture's currency symbol. Settings with no
				// table entry keep what they had.
				if(setting.Id == -1 && defaultSettingsValues.TryGetValue(setting.Name, out defaultValue))
				{
                    setting.Value = (T)defaultValue;
				}

                // Forwards the setting's Changed event to this object's Changed event. Settings
                // that Load reads only from the local node do not go through here and are not
                // hooked up by this code.
                setting.Changed += ((object sender, EventArgs e) => { OnChange(EventArgs.Empty); });
            }
            catch (Exception e)
            {
                DebugLog.DoDbgLog("MEDIA_PLANNER", "MSG", e.Message, EVT_LOG_TYPE.EVT_LOG_TYPE_ERROR_LOGIC);
            }
        }

        /// <summary>
        /// Raises Changed with this object as sender, and does nothing when no handler is attached.
        /// </summary>
        private void OnChange(EventArgs e)
        {
            if (this.Changed != null)
                this.Changed(this, e);
        }
	}
	
}

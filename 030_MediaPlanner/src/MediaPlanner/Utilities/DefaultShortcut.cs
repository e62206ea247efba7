/*
 * Supplies the built-in keyboard bindings and the display texts for shortcut kinds. Get builds a
 * fixed table of MpShortcut objects, each pairing an integer key code formed from Windows Forms
 * Keys flags with a ShortCutType, and searches that table by type. IsContextMenuShortCut separates
 * the five digit-key insert commands from the rest. GetName turns a ShortCutType into a string
 * from the resource class. The three static methods share no state, because each one rebuilds its
 * own table on every call, so they can be called in any order; the table in Get covers far fewer
 * types than GetName names, so many named types have no default key.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MediaPlanner.Utilities
{
    /// <summary>
    /// Holds only static members and no fields, so nothing is carried from one call to the next and
    /// Serializable has no instance data to save.
    /// </summary>
    [Serializable]
    public class DefaultShortcut
    {
        /// <summary>
        /// Private so callers cannot create an instance; everything is reached through the static
        /// methods.
        /// </summary>
        private DefaultShortcut() { }
        /// <summary>
        /// Returns the default binding for type, or null when the table has no entry for it. That
        /// happens for most types GetName knows, such as Copy or Red, so callers must check for
        /// null before reading the result. Because the table is built inside the method, every call
        /// returns a newly constructed MpShortcut, and changing the returned object does not affect
        /// what later calls return.
        /// </summary>
        public static MpShortcut Get(ShortCutType type)
        {
            // Codes are the int values of Keys combinations, with modifier flags above the key
            // bits (Control 0x20000, Alt 0x40000), so Control | P is 131072 + 80 = 131152. The
            // ShiftKey | Space | mouse-button terms add up to digit keys: ShiftKey 16 + Space 32 +
            // LButton 1 = 49, which is Keys.D1. SetSpotToFirstPosition is therefore Ctrl+1
            // (131121), the next two are Ctrl+2 and Ctrl+3, and HorizontalViewType1 to 4 are Alt+1
            // to Alt+4, differing from the plain D1 to D5 insert entries only by the modifier bit.
            MpShortcut[] shortcuts = new MpShortcut[]
            {
                new MpShortcut(Convert.ToInt32(Keys.Insert), ShortCutType.SpotInsert),
                new MpShortcut(Convert.ToInt32(Keys.Delete), ShortCutType.SpotsDelete),
                new MpShortcut(Convert.ToInt32(Keys.Delete | Keys.Control), ShortCutType.SpotDelete),
                new MpShortcut(Convert.ToInt32(Keys.Alt | Keys.R), ShortCutType.ReplaceSpots),
                new MpShortcut(Convert.ToInt32(Keys.Control | Keys.P), ShortCutType.SpotPlay),
                new MpShortcut(Convert.ToInt32(Keys.Control | Keys.E), ShortCutType.MarkSpotAsExitState),
                new MpShortcut(Convert.ToInt32(Keys.Control | Keys.U), ShortCutType.MarkSpotAsUnExitState),
                new MpShortcut(Convert.ToInt32(Keys.Control | Keys.R), ShortCutType.MarkSpotAsCommonState),
                new MpShortcut(Convert.ToInt32(Keys.Control | Keys.M), ShortCutType.MarkSpotAsBonused),
                new MpShortcut(Convert.ToInt32(Keys.Control | Keys.N), ShortCutType.UnMarkSpotAsBonused),
                new MpShortcut(Convert.ToInt32(Keys.Control | Keys.G), ShortCutType.SetSpotToAllPositionInDay),
                new MpShortcut(Convert.ToInt32(Keys.Control | Keys.H), ShortCutType.SetSpotToAllPositionInHour),
                new MpShortcut(Convert.ToInt32(Keys.Control | Keys.ShiftKey | Keys.Space | Keys.LButton), ShortCutType.SetSpotToFirstPosition),
                new MpShortcut(Convert.ToInt32(Keys.Control | Keys.ShiftKey | Keys.Space | Keys.RButton), ShortCutType.SetSpotToSecondPosition),
                new MpShortcut(Convert.ToInt32(Keys.Control | Keys.ShiftKey | Keys.Space | Keys.LButton | Keys.RButton), ShortCutType.SetSpotToThirdPosition),
                new MpShortcut(Convert.ToInt32(Keys.Control | Keys.L), ShortCutType.SetSpotToLastPosition),
                new MpShortcut(Convert.ToInt32(Keys.Alt | Keys.ShiftKey | Keys.Space | Keys.LButton), ShortCutType.HorizontalViewType1),
                new MpShortcut(Convert.ToInt32(Keys.Alt | Keys.ShiftKey | Keys.Space | Keys.RButton), ShortCutType.HorizontalViewType2),
                new MpShortcut(Convert.ToInt32(Keys.Alt | Keys.ShiftKey | Keys.Space | Keys.LButton | Keys.RButton), ShortCutType.HorizontalViewType3),
                new MpShortcut(Convert.ToInt32(Keys.Alt | Keys.ShiftKey | Keys.Space | Keys.MButton), ShortCutType.HorizontalViewType4),
                new MpShortcut(Convert.ToInt32(Keys.Control | Keys.A), ShortCutType.SelectAllHorizontalSpots),
                new MpShortcut(Convert.ToInt32(Keys.Control | Keys.Alt | Keys.E), ShortCutType.ShowGridEmptyRows),
                new MpShortcut(Convert.ToInt32(Keys.Control | Keys.Alt | Keys.C), ShortCutType.ShowGridConflictRows),
                //insert spot context menu              
                new MpShortcut(Convert.ToInt32(Keys.D1), ShortCutType.InsertSpotFirst),
                new MpShortcut(Convert.ToInt32(Keys.D2), ShortCutType.InsertSpotSecond),
                new MpShortcut(Convert.ToInt32(Keys.D3), ShortCutType.InsertSpotThird),
                new MpShortcut(Convert.ToInt32(Keys.D4), ShortCutType.InsertSpotFourth),
                new MpShortcut(Convert.ToInt32(Keys.D5), ShortCutType.InsertSpotFifth)
            };

            // All 28 entries carry different types and different codes, so the first match is the
            // only match and the early return skips nothing. For example,
            // Get(ShortCutType.SpotPlay) stops at the fifth entry and returns the Ctrl+P binding.
            foreach (MpShortcut shortcut in shortcuts)
                if (shortcut.ShortCutType == type)
                    return shortcut;

            // Reached for any type outside the table, including undefined values cast from an int.
            // Null, not a placeholder shortcut, is the sign that no default exists.
            return null;
        }

        /// <summary>
        /// Returns false for the five types InsertSpotFirst to InsertSpotFifth (the plain 1 to 5
        /// keys in Get's table) and true for every other type, including types absent from that
        /// table. The argument must not be null, because the match reads its ShortCutType. Passing
        /// Get's result straight in therefore throws for any type Get has no entry for.
        /// </summary>
        public static bool IsContextMenuShortCut(MpShortcut shortcut)
        {
            // Rebuilt on each call. Membership is decided by type alone, so whatever key code the
            // shortcut holds plays no part.
            List<ShortCutType> contextMenus = new List<ShortCutType>(new ShortCutType[] {
               ShortCutType.InsertSpotFirst,
               ShortCutType.InsertSpotSecond,
               ShortCutType.InsertSpotThird,
               ShortCutType.InsertSpotFourth,
               ShortCutType.InsertSpotFifth,
            });

            // Exists stops at the first equal type and its result is negated, so
            // IsContextMenuShortCut(Get(ShortCutType.InsertSpotThird)) gives false and
            // IsContextMenuShortCut(Get(ShortCutType.SpotPlay)) gives true.
            return !contextMenus.Exists(x => { return x == shortcut.ShortCutType; });
        }

        /// <summary>
        /// Maps each ShortCutType to its display text from the Utils resource class. A new
        /// ShortCutType member needs its own case here as well as, if it should have a default key,
        /// an entry in Get's table; the two lists are maintained separately. This list is far wider
        /// than Get's table and also names colors, clipboard commands, reports and many spot
        /// states.
        /// </summary>
        public static string GetName(ShortCutType type)
        {
            // Each case returns at once, so there is no fall-through and case order has no effect
            // on the result. The text is read from the resource property on every call rather than
            // cached here.
            switch (type)
            {
                // The cases from here through InsertSpotFifth match the 28 entries of Get's table
                // one for one, so every default binding has a name.
                case ShortCutType.SpotInsert:
                    return Utils.Properties.Resource.Str_SCSpotInsert;
                // SpotDelete (Ctrl+Delete, 131118) and SpotsDelete (plain Delete, 46) are separate
                // types with separate texts, so swapping these two cases would swap the labels of
                // the two delete bindings.
                case ShortCutType.SpotDelete:
                    return Utils.Properties.Resource.Str_SCSpotDelete;
                case ShortCutType.SpotsDelete:
                    return Utils.Properties.Resource.Str_SCSpotsDelete;
                // Resource keys do not always repeat the type name. ReplaceSpots reads
                // Str_SCSpotReplace, MarkSpotAsBonused reads Str_SCSpotAsBonused and
                // UnMarkSpotAsBonused reads Str_SCSpotAsUnBonused, so look a key up by its case
                // rather than by the type name.
                case ShortCutType.ReplaceSpots:
                    return Utils.Properties.Resource.Str_SCSpotReplace;
                case ShortCutType.SpotPlay:
                    return Utils.Properties.Resource.Str_SCSpotPlay;
                // ExitState, UnExitState and CommonState have three separate defaults (Ctrl+E,
                // Ctrl+U, Ctrl+R). Ctrl+E differs from ShowGridEmptyRows only by the Alt bit:
                // 131141 versus 393285.
                case ShortCutType.MarkSpotAsExitState:
                    return Utils.Properties.Resource.Str_SCSpotAsExitState;
                case ShortCutType.MarkSpotAsUnExitState:
                    return Utils.Properties.Resource.Str_SCSpotAsUnExitState;
                case ShortCutType.MarkSpotAsCommonState:
                    return Utils.Properties.Resource.Str_SCSpotAsCommonState;
                case ShortCutType.MarkSpotAsBonused:
                    return Utils.Properties.Resource.Str_SCSpotAsBonused;
                case ShortCutType.UnMarkSpotAsBonused:
                    return Utils.Properties.Resource.Str_SCSpotAsUnBonused;
                // InHour comes before InDay here, while Get's table lists InDay first; case order
                // does not matter. Their default keys are Ctrl+H and Ctrl+G.
                case ShortCutType.SetSpotToAllPositionInHour:
                    return Utils.Properties.Resource.Str_SCSpotToAllPositionInHour;
                case ShortCutType.SetSpotToAllPositionInDay:
                    return Utils.Properties.Resource.Str_SCSpotToAllPositionInDay;
                case ShortCutType.SetSpotToFirstPosition:
                    return Utils.Properties.Resource.Str_SCSpotToFirstPosition;
                case ShortCutType.SetSpotToSecondPosition:
                    return Utils.Properties.Resource.Str_SCSpotToSecondPosition;
                case ShortCutType.SetSpotToThirdPosition:
                    return Utils.Properties.Resource.Str_SCSpotToThirdPosition;
                case ShortCutType.SetSpotToLastPosition:
                    return Utils.Properties.Resource.Str_SCSpotToLastPosition;
                // HorizontalViewType1 to 4 are the Alt+1 to Alt+4 defaults. Their keys drop the SC
                // infix used by most others, as do the keys for SelectAllHorizontalSpots,
                // ShowGridEmptyRows, ShowGridConflictRows and the InsertSpot cases.
                case ShortCutType.HorizontalViewType1:
                    return Utils.Properties.Resource.Str_HorizontalViewType1;
                case ShortCutType.HorizontalViewType2:
                    return Utils.Properties.Resource.Str_HorizontalViewType2;
                case ShortCutType.HorizontalViewType3:
                    return Utils.Properties.Resource.Str_HorizontalViewType3;
                case ShortCutType.HorizontalViewType4:
                    return Utils.Properties.Resource.Str_HorizontalViewType4;
                case ShortCutType.SelectAllHorizontalSpots:
                    return Utils.Properties.Resource.Str_SelectAllHorizontalSpots;
                case ShortCutType.ShowGridEmptyRows:
                    return Utils.Properties.Resource.Str_ShowGridEmptyRows;
                case ShortCutType.ShowGridConflictRows:
                    return Utils.Properties.Resource.Str_ShowGridConflictRows;
                // These five insert types are the ones IsContextMenuShortCut answers false for,
                // and they hold the plain digit keys 1 to 5 (49 to 53).
                case ShortCutType.InsertSpotFirst:
                    return Utils.Properties.Resource.Str_InsertSpotFirst;
                case ShortCutType.InsertSpotSecond:
                    return Utils.Properties.Resource.Str_InsertSpotSecond;
                case ShortCutType.InsertSpotThird:
                    return Utils.Properties.Resource.Str_InsertSpotThird;
                case ShortCutType.InsertSpotFourth:
                    return Utils.Properties.Resource.Str_InsertSpotFourth;
                case ShortCutType.InsertSpotFifth:
                    return Utils.Properties.Resource.Str_InsertSpotFifth;
                // No type from PasteSpot onward has an entry in Get's table, so these texts belong
                // to types that have a name but no default key.
                case ShortCutType.PasteSpot:
                    return Utils.Properties.Resource.Str_SCPasteSpot;
                case ShortCutType.TrailerAdd:
                    return Utils.Properties.Resource.Str_SCTrailerAdd;
                case ShortCutType.TrailerRemove:
                    return Utils.Properties.Resource.Str_SCTrailerRemove;
                case ShortCutType.SpotHold:
                    return Utils.Properties.Resource.Str_SCSpotHold;
                case ShortCutType.SpotThemeSong:
                    return Utils.Properties.Resource.Str_SCSpotThemeSong;
                case ShortCutType.SpotLayModule:
                    return Utils.Properties.Resource.Str_SCSpotLayModule;
                case ShortCutType.SpotNationalAndGlobal:
                    return Utils.Properties.Resource.Str_SCSpotNationalAndGlobal;
                case ShortCutType.SpotEndScreenSupers:
                    return Utils.Properties.Resource.Str_SCSpotEndScreenSupers;
                case ShortCutType.SpotOutscreenSupers:
                    return Utils.Properties.Resource.Str_SCSpotOutscreenSupers;
                case ShortCutType.SpotOtherCategory:
                    return Utils.Properties.Resource.Str_SCSpotOtherCategory;
                case ShortCutType.SpotNationalCategory:
                    return Utils.Properties.Resource.Str_SCSpotNationalCategory;
                case ShortCutType.SpotGlobal:
                    return Utils.Properties.Resource.Str_SCSpotGlobal;
                case ShortCutType.SpotFixed:
                    return Utils.Properties.Resource.Str_SCSpotFixed;
                case ShortCutType.SpotLight:
                    return Utils.Properties.Resource.Str_SCSpotLight;
                case ShortCutType.SpotBase:
                    return Utils.Properties.Resource.Str_SCSpotBase;
                case ShortCutType.SpotRadio:
                    return Utils.Properties.Resource.Str_SCSpotRadio;
                case ShortCutType.SpotSpecific:
                    return Utils.Properties.Resource.Str_SCSpotSpecific;
                case ShortCutType.SpotTime:
                    return Utils.Properties.Resource.Str_SCSpotTime;
                case ShortCutType.SpotPhonogramName:
                    return Utils.Properties.Resource.Str_SCSpotPhonogramName;
                case ShortCutType.SpotDate:
                    return Utils.Properties.Resource.Str_SCSpotDate;
                case ShortCutType.SpotAnotherCopies:
                    return Utils.Properties.Resource.Str_SCSpotAnotherCopies;
                case ShortCutType.OccupationCalcMode:
                    return Utils.Properties.Resource.Str_SCOccupationCalcMode;
                case ShortCutType.CalculationByFreeSeconds:
                    return Utils.Properties.Resource.Str_SCCalculationByFreeSeconds;
                case ShortCutType.CalculationByOccupiedSeconds:
                    return Utils.Properties.Resource.Str_SCCalculationByOccupiedSeconds;
                case ShortCutType.CalculationByPhotobreakState:
                    return Utils.Properties.Resource.Str_SCCalculationByPhotobreakState;
                case ShortCutType.SelectAllSpots:
                    return Utils.Properties.Resource.Str_SCSelectAllSpots;
                case ShortCutType.RedirectFirst:
                    return Utils.Properties.Resource.Str_SCRedirectFirst;
                case ShortCutType.RedirectSecond:
                    return Utils.Properties.Resource.Str_SCRedirectSecond;
                case ShortCutType.RedirectThird:
                    return Utils.Properties.Resource.Str_SCRedirectThird;
                case ShortCutType.RedirectFourth:
                    return Utils.Properties.Resource.Str_SCRedirectFourth;
                case ShortCutType.RedirectFifth:
                    return Utils.Properties.Resource.Str_SCRedirectFifth;
                // PlaySpot is a separate member from SpotPlay (the Ctrl+P default) and reads a
                // different resource. The same holds for DeleteSpot versus SpotDelete and AddSpot
                // versus SpotInsert, so each member of such a pair can carry a different text.
                case ShortCutType.PlaySpot:
                    return Utils.Properties.Resource.Str_SCPlaySpot;
                case ShortCutType.DeleteTrailer:
                    return Utils.Properties.Resource.Str_SCDeleteTrailer;
                case ShortCutType.SpotReleaseOn:
                    return Utils.Properties.Resource.Str_SCSpotReleaseOn;
                case ShortCutType.SpotReleaseOff:
                    return Utils.Properties.Resource.Str_SCSpotReleaseOff;
                case ShortCutType.SpotReleaseReset:
                    return Utils.Properties.Resource.Str_SCSpotReleaseReset;
                case ShortCutType.SpotBonusOn:
                    return Utils.Properties.Resource.Str_SCSpotBonusOn;
                case ShortCutType.SpotBonusOff:
                    return Utils.Properties.Resource.Str_SCSpotBonusOff;
                case ShortCutType.SetBegin:
                    return Utils.Properties.Resource.Str_SCSetBegin;
                case ShortCutType.SpotPositionClockBound:
                    return Utils.Properties.Resource.Str_SCSpotPositionClockBound;
                case ShortCutType.SpotPositionUnbound:
                    return Utils.Properties.Resource.Str_SCSpotPositionUnbound;
                case ShortCutType.SpotPositionFirstInBlock:
                    return Utils.Properties.Resource.Str_SCSpotPositionFirstInBlock;
                case ShortCutType.SpotPositionSecondInBlock:
                    return Utils.Properties.Resource.Str_SCSpotPositionSecondInBlock;
                case ShortCutType.SpotPositionThirdInBlock:
                    return Utils.Properties.Resource.Str_SCSpotPositionThirdInBlock;
                case ShortCutType.SpotPositionLast:
                    return Utils.Properties.Resource.Str_SCSpotPositionLast;
                case ShortCutType.SetFree:
                    return Utils.Properties.Resource.Str_SCSetFree;
                case ShortCutType.AddSpot:
                    return Utils.Properties.Resource.Str_SCAddSpot;
                case ShortCutType.RemoveSpot:
                    return Utils.Properties.Resource.Str_SCRemoveSpot;
                case ShortCutType.Separator:
                    return Utils.Properties.Resource.Str_SCSeparator;
                // Each color type from Red through Yellow has its own resource text, and none has
                // a default key.
                case ShortCutType.Red:
                    return Utils.Properties.Resource.Str_SCRed;
                case ShortCutType.Green:
                    return Utils.Properties.Resource.Str_SCGreen;
                case ShortCutType.Blue:
                    return Utils.Properties.Resource.Str_SCBlue;
                case ShortCutType.Brown:
                    return Utils.Properties.Resource.Str_SCBrown;
                case ShortCutType.DarkBlue:
                    return Utils.Properties.Resource.Str_SCDarkBlue;
                case ShortCutType.DarkGreen:
                    return Utils.Properties.Resource.Str_SCDarkGreen;
                case ShortCutType.DarkRed:
                    return Utils.Properties.Resource.Str_SCDarkRed;
                case ShortCutType.Gray:
                    return Utils.Properties.Resource.Str_SCGray;
                case ShortCutType.LightBlue:
                    return Utils.Properties.Resource.Str_SCLightBlue;
                case ShortCutType.LightGreen:
                    return Utils.Properties.Resource.Str_SCLightGreen;
                case ShortCutType.Purple:
                    return Utils.Properties.Resource.Str_SCPurple;
                case ShortCutType.Yellow:
                    return Utils.Properties.Resource.Str_SCYellow;
                case ShortCutType.ChangeTransfer:
                    return Utils.Properties.Resource.Str_SCChangeTransfer;
                // OccupationCalc, FreeSeconds and OccupiedSeconds are members separate from
                // OccupationCalcMode, CalculationByFreeSeconds and CalculationByOccupiedSeconds,
                // and each reads its own resource key.
                case ShortCutType.OccupationCalc:
                    return Utils.Properties.Resource.Str_SCOccupationCalc;
                case ShortCutType.FreeSeconds:
                    return Utils.Properties.Resource.Str_SCFreeSeconds;
                case ShortCutType.OccupiedSeconds:
                    return Utils.Properties.Resource.Str_SCOccupiedSeconds;
                case ShortCutType.Free:
                    return Utils.Properties.Resource.Str_SCFree;
                case ShortCutType.SelectAllAdvsOnVersion:
                    return Utils.Properties.Resource.Str_SCSelectAllAdvsOnVersion;
                case ShortCutType.DeleteSpot:
                    return Utils.Properties.Resource.Str_SCDeleteSpot;
                case ShortCutType.PlayPhonogram:
                    return Utils.Properties.Resource.Str_SCPlayPhonogram;
                case ShortCutType.SpotPhonogramReleased:
                    return Utils.Properties.Resource.Str_SCSpotPhonogramReleased;
                case ShortCutType.SpotPhonogramReleasedOff:
                    return Utils.Properties.Resource.Str_SCSpotPhonogramReleasedOff;
                case ShortCutType.SpotPhonogramReleasedWithoutInformation:
                    return Utils.Properties.Resource.Str_SCSpotPhonogramReleasedWithoutInformation;
                case ShortCutType.SetSpotBonusState:
                    return Utils.Properties.Resource.Str_SCSetSpotBonusState;
                case ShortCutType.UnsetSpotBonusState:
                    return Utils.Properties.Resource.Str_SCUnsetSpotBonusState;
                case ShortCutType.SetClockBoundState:
                    return Utils.Properties.Resource.Str_SCSetClockBoundState;
                case ShortCutType.SetUnboundState:
                    return Utils.Properties.Resource.Str_SCSetUnboundState;
                case ShortCutType.SetFirstInBlockState:
                    return Utils.Properties.Resource.Str_SCSetFirstInBlockState;
                case ShortCutType.SetSecondInBlockState:
                    return Utils.Properties.Resource.Str_SCSetSecondInBlockState;
                case ShortCutType.SetThirdInBlockState:
                    return Utils.Properties.Resource.Str_SCSetThirdInBlockState;
                case ShortCutType.SetLastInBlockState:
                    return Utils.Properties.Resource.Str_SCSetLastInBlockState;
                case ShortCutType.ChangeAtSelecting:
                    return Utils.Properties.Resource.Str_SCChangeAtSelecting;
                // Show_HideConflictList and Show_hideZeroStringMediaplan are used with the
                // spelling they have in ShortCutType, and their resource keys repeat that spelling
                // after the Str_SC prefix.
                case ShortCutType.Show_HideConflictList:
                    return Utils.Properties.Resource.Str_SCShow_HideConflictList;
                case ShortCutType.Show_hideZeroStringMediaplan:
                    return Utils.Properties.Resource.Str_SCShow_hideZeroStringMediaplan;
                case ShortCutType.ShowOnlyEventsWithConflicts:
                    return Utils.Properties.Resource.Str_SCShowOnlyEventsWithConflicts;
                case ShortCutType.ShowOnlyFilledRows:
                    return Utils.Properties.Resource.Str_SCShowOnlyFilledRows;
                case ShortCutType.ReleaseSpot:
                    return Utils.Properties.Resource.Str_SCReleaseSpot;
                case ShortCutType.UnreleaseSpot:
                    return Utils.Properties.Resource.Str_SCUnreleaseSpot;
                case ShortCutType.ReleaseUnreleaseSpot:
                    return Utils.Properties.Resource.Str_SCReleaseUnreleaseSpot;
                case ShortCutType.MakeSpotBonus:
                    return Utils.Properties.Resource.Str_SCMakeSpotBonus;
                case ShortCutType.RemoveBonusSpot:
                    return Utils.Properties.Resource.Str_SCRemoveBonusSpot;
                case ShortCutType.BindToClock:
                    return Utils.Properties.Resource.Str_SCBindToClock;
                case ShortCutType.Unbound:
                    return Utils.Properties.Resource.Str_SCUnbound;
                case ShortCutType.PlaceFirst:
                    return Utils.Properties.Resource.Str_SCPlaceFirst;
                case ShortCutType.PlaceSecond:
                    return Utils.Properties.Resource.Str_SCPlaceSecond;
                case ShortCutType.PlaceThird:
                    return Utils.Properties.Resource.Str_SCPlaceThird;
                case ShortCutType.PlaceLast:
                    return Utils.Properties.Resource.Str_SCPlaceLast;
                // Add, Edit, Delete, Cut, Copy, Paste, Undo, Redo and Cancel here are ShortCutType
                // members. They are a different type from Actions.Add or Actions.Delete, so the
                // two cannot be compared without a cast.
                case ShortCutType.Add:
                    return Utils.Properties.Resource.Str_SCAdd;
                case ShortCutType.Edit:
                    return Utils.Properties.Resource.Str_SCEdit;
                case ShortCutType.Delete:
                    return Utils.Properties.Resource.Str_SCDelete;
                case ShortCutType.Cut:
                    return Utils.Properties.Resource.Str_SCCut;
                case ShortCutType.Copy:
                    return Utils.Properties.Resource.Str_SCCopy;
                case ShortCutType.Paste:
                    return Utils.Properties.Resource.Str_SCPaste;
                case ShortCutType.Undo:
                    return Utils.Properties.Resource.Str_SCUndo;
                case ShortCutType.Redo:
                    return Utils.Properties.Resource.Str_SCRedo;
                case ShortCutType.Cancel:
                    return Utils.Properties.Resource.Str_SCCancel;
                case ShortCutType.SpotPlus:
                    return Utils.Properties.Resource.Str_SCSpotPlus;
                case ShortCutType.SpotMinus:
                    return Utils.Properties.Resource.Str_SCSpotMinus;
                case ShortCutType.MoveSpotUp:
                    return Utils.Properties.Resource.Str_SCMoveSpotUp;
                case ShortCutType.MoveSpotDown:
                    return Utils.Properties.Resource.Str_SCMoveSpotDown;
                case ShortCutType.MoveSpotLeft:
                    return Utils.Properties.Resource.Str_SCMoveSpotLeft;
                case ShortCutType.MoveSpotRight:
                    return Utils.Properties.Resource.Str_SCMoveSpotRight;
                case ShortCutType.NextGridPage:
                    return Utils.Properties.Resource.Str_SCNextGridPage;
                case ShortCutType.PreviousGridPage:
                    return Utils.Properties.Resource.Str_SCPreviousGridPage;
                case ShortCutType.ClearSpotPhono:
                    return Utils.Properties.Resource.Str_SCClearSpotPhono;
                case ShortCutType.InsertSpotPhono:
                    return Utils.Properties.Resource.Str_SCInsertSpotPhono;
                case ShortCutType.LastPhonogram:
                    return Utils.Properties.Resource.Str_SCLastPhonogram;
                case ShortCutType.InsertSpotCostBudget:
                    return Utils.Properties.Resource.Str_SCInsertSpotCostBudget;
                case ShortCutType.ClearSpotCostBudget:
                    return Utils.Properties.Resource.Str_SCClearSpotCostBudget;
                case ShortCutType.SetRankInBudget:
                    return Utils.Properties.Resource.Str_SCSetRankInBudget;
                case ShortCutType.ClearRankInBudget:
                    return Utils.Properties.Resource.Str_SCClearRankInBudget;
                case ShortCutType.SetContractCosts:
                    return Utils.Properties.Resource.Str_SCSetContractCosts;
                case ShortCutType.ClearContractCosts:
                    return Utils.Properties.Resource.Str_SCClearContractCosts;
                case ShortCutType.SetCostBaseTariff:
                    return Utils.Properties.Resource.Str_SCSetCostBaseTariff;
                case ShortCutType.ClearCostBaseTariff:
                    return Utils.Properties.Resource.Str_SCClearCostBaseTariff;
                case ShortCutType.InsertSpotVideoRoll:
                    return Utils.Properties.Resource.Str_SCInsertSpotVideoRoll;
                case ShortCutType.ClearSpotVideoRoll:
                    return Utils.Properties.Resource.Str_SCClearSpotVideoRoll;
                case ShortCutType.VideorollSpotsList:
                    return Utils.Properties.Resource.Str_SCVideorollSpotsList;
                case ShortCutType.PrintVideorollBoxLabels:
                    return Utils.Properties.Resource.Str_SCPrintVideorollBoxLabels;
                case ShortCutType.MorphingMobile:
                    return Utils.Properties.Resource.Str_SCMorphingMobile;
                case ShortCutType.MorphSpotsList:
                    return Utils.Properties.Resource.Str_SCMorphSpotsList;
                case ShortCutType.PrintMorphBoxLabels:
                    return Utils.Properties.Resource.Str_SCPrintMorphBoxLabels;
                case ShortCutType.PrintBoxLabels:
                    return Utils.Properties.Resource.Str_SCPrintBoxLabels;
                case ShortCutType.TrailerPatterns:
                    return Utils.Properties.Resource.Str_SCTrailerPatterns;
                case ShortCutType.Delivery:
                    return Utils.Properties.Resource.Str_SCDelivery;
                case ShortCutType.ChoosePhonosList:
                    return Utils.Properties.Resource.Str_SCChoosePhonosList;
                case ShortCutType.TvsSpotsList:
                    return Utils.Properties.Resource.Str_SCTvsSpotsList;
                case ShortCutType.ContractorReport:
                    return Utils.Properties.Resource.Str_SCContractorReport;
                case ShortCutType.MediaplanReport:
                    return Utils.Properties.Resource.Str_SCMediaplanReport;
                case ShortCutType.SpotsReport:
                    return Utils.Properties.Resource.Str_SCSpotsReport;
                // Every value not listed above ends here, including undefined ints cast to the
                // enum. string.Empty, never null, lets callers display or concatenate the result
                // without a null check, but it cannot be told apart from a resource whose text is
                // empty.
                default:
                    return string.Empty;
            }
        }
    }
}

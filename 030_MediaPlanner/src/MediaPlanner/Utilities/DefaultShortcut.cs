using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MediaPlanner.Utilities
{
    /// <summary>
    /// Holds the built-in key bindings for the spot grid. The private constructor keeps it from
    /// being instantiated, so it is used only through its static members.
    /// </summary>
    [Serializable]
    public class DefaultShortcut
    {
        private DefaultShortcut() { }
        /// <summary>
        /// Returns the default binding for the given type, or null when the type has no entry in
        /// the table below.
        /// </summary>
        public static MpShortcut Get(ShortCutType type)
        {
            // The table is rebuilt on every call. Each key value is a Keys bit combination passed
            // through Convert.ToInt32, so modifiers and key code share one int.
            MpShortcut[] sortcuts = new MpShortcut[]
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

            // A linear scan that returns the first entry whose type matches. If a type were listed
            // twice, the later entry would never be returned.
            foreach (MpShortcut shortcut in sortcuts)
                if (shortcut.ShortCutType == type)
                    return shortcut;

            // Types with no entry in the table end up here, so callers have to handle null.
            return null;
        }

        /// <summary>
        /// Checks the shortcut's type against the five InsertSpot types. A null shortcut throws
        /// inside the lambda when the list is scanned.
        /// </summary>
        public static bool IsContextMenuShortCut(MpShortcut shortcut)
        {
            List<ShortCutType> contextMenus = new List<ShortCutType>(new ShortCutType[] {
               ShortCutType.InsertSpotFirst,
               ShortCutType.InsertSpotSecond,
               ShortCutType.InsertSpotThird,
               ShortCutType.InsertSpotFourth,
               ShortCutType.InsertSpotFifth,
            });

            return !contextMenus.Exists(x => { return x == shortcut.ShortCutType; });
        }

        /// <summary>
        /// Maps each type to its localized display string from the resource class. Any type without
        /// a case returns string.Empty, so new enum members need a case here.
        /// </summary>
        public static string GetName(ShortCutType type)
        {
            switch (type)
            {
                case ShortCutType.SpotInsert:
                    return Utils.Properties.Resource.Str_SCSpotInsert;
                case ShortCutType.SpotDelete:
                    return Utils.Properties.Resource.Str_SCSpotDelete;
                case ShortCutType.SpotsDelete:
                    return Utils.Properties.Resource.Str_SCSpotsDelete;
                case ShortCutType.ReplaceSpots:
                    return Utils.Properties.Resource.Str_SCSpotReplace;
                case ShortCutType.SpotPlay:
                    return Utils.Properties.Resource.Str_SCSpotPlay;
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
                default:
                    return string.Empty;
            }
        }
    }
}

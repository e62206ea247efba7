/*
 * Reads the StyleID strings of a SpreadsheetML template workbook and exposes them as static
 * properties for report cells. Fill must run first. It takes the Workbook element and looks up
 * each style, mostly through a named range in the Names section and for two styles through fixed
 * cell positions. It stores every result in one shared dictionary under a short lowercase key, and
 * each getter reads its key from that dictionary. A getter called before Fill throws because the
 * dictionary is still null, and calling Fill again replaces the styles for every caller.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace EltaLix
{
    public static class ExcelStyles
    {
        #region SpreadSheetM12 styles

        #region Fields

        /// <summary>
        /// Shared by all callers and rebuilt on each Fill call. A value can be null when the
        /// template cell has no StyleID attribute or a positional cell is not found; that null is
        /// stored and later returned as is.
        /// </summary>
        private static Dictionary<string, string> _stylesDictionary;

        #endregion

        #region Все таблицы вне зависимости от заказчика

        /// <summary>
        /// The key in each getter must match the key string Fill adds, character for character; a
        /// mismatch still compiles but throws KeyNotFoundException on first read.
        /// </summary>
        public static string Blue_text_lg                { get { return _stylesDictionary["blue_text_lg"]; } }
        public static string Blue_text_sm                { get { return _stylesDictionary["blue_text_sm"]; } }

        /// <summary>
        /// TextBold reads the medium bold key; the large bold style has its own property.
        /// </summary>
        public static string TextBold                    { get { return _stylesDictionary["text_bold_md"]; } }
        public static string TextBold_lg                 { get { return _stylesDictionary["text_bold_lg"]; } }
        public static string TextItalic                  { get { return _stylesDictionary["text_italic"]; } }

        public static string TableHeader_Default         { get { return _stylesDictionary["table_header"]; }        }
        public static string TableHeader_Font_8          { get { return _stylesDictionary["table_header_font_8"]; } }

        public static string BorderThin                  { get { return _stylesDictionary["border_thin"]; } }
        public static string BorderThin_TextBold         { get { return _stylesDictionary["border_thin_text_bold"]; } }
        public static string BorderThin_TextLeft         { get { return _stylesDictionary["border_thin_text_left"]; } }
        public static string BorderThin_TextLeft_Bold    { get { return _stylesDictionary["border_thin_text_left_bold"]; } }
        public static string BorderThin_TextRight_Bold   { get { return _stylesDictionary["border_thin_text_right_bold"]; } }

        public static string BorderThin_TextBold_Yellow  { get { return _stylesDictionary["border_thin_text_bold_yellow"]; } }
        /// <summary>
        /// This key orders its words as left_yellow_bold, unlike the neighbouring yellow keys, and
        /// it matches the key Fill adds for it.
        /// </summary>
        public static string BorderThin_TextLeft_Bold_Yellow { get { return _stylesDictionary["border_thin_text_left_yellow_bold"]; } }
        public static string BorderThin_TextRight_Bold_Yellow { get { return _stylesDictionary["border_thin_text_right_bold_yellow"]; } }

        public static string YellowColumn                { get { return _stylesDictionary["column_yellow"]; } }
        public static string YellowColumn_TextLeft       { get { return _stylesDictionary["column_text_left_yellow"]; } }

        public static string LeftColumn_Default          { get { return _stylesDictionary["table_row_light"]; } }
        public static string LeftColumn_Text_Left        { get { return _stylesDictionary["table_row_light_text_left"]; } }

        /// <summary>
        /// StyleManager.GetWeekdayStyle chooses among these: Block_Yellow for bonus rows, otherwise
        /// Block_Default or Block_Weekend.
        /// </summary>
        public static string Block_Default        { get {return _stylesDictionary["block_default"];} }
        public static string Block_Weekend        { get {return _stylesDictionary["block_weekend"];} }
        public static string Block_Dayoff         { get {return _stylesDictionary["block_dayoff"];} }
        public static string Block_Yellow         { get {return _stylesDictionary["block_yellow"];} }

        public static string RightColumn_Default    { get {return _stylesDictionary["right_column_default"];} }

        /// <summary>
        /// Top and bottom calendar styles come in pairs, and StyleManager picks the weekend or
        /// default member of each pair from the header date's day of week.
        /// </summary>
        public static string CalendarDefault_Top     { get {return _stylesDictionary["calendar_top_default"];} }
        public static string CalendarDefault_Bottom  { get {return _stylesDictionary["calendar_bottom_default"];} }
        public static string CalendarWeekend_Top     { get {return _stylesDictionary["calendar_weekend_top"];} }
        public static string CalendarWeekend_Bottom  { get {return _stylesDictionary["calendar_weekend_bottom"];} }
        public static string CalendarDayoff_Top      { get {return _stylesDictionary["calendar_dayoff_top"];} }
        public static string CalendarDayoff_Bottom   { get {return _stylesDictionary["calendar_dayoof_bottom"];} }

        /// <summary>
        /// Value styles for numbers and percentages; the Total variants are the matching styles for
        /// total cells.
        /// </summary>
        public static string PercentValue            { get { return _stylesDictionary["type_Percent"]; } }
        public static string NumberValue            { get { return _stylesDictionary["number2"]; } }
        public static string FooterSumm            { get { return _stylesDictionary["footer_type_number"]; } }
        public static string TotalPercentValue            { get { return _stylesDictionary["total_percent"]; } }
        public static string TotalNumberValue            { get { return _stylesDictionary["total_number"]; } }
        #endregion
        #endregion

        /// <summary>
        /// Takes the root Workbook element of the template: named lookups start from its Names
        /// section, and every cell lookup uses its first Worksheet's Table. If a named range or the
        /// Names element is missing, Fill throws partway and leaves a partly filled dictionary in
        /// place.
        /// </summary>
        public static void Fill(XElement xelement)
        {
            // Only the local name is compared, so the element's XML namespace is not checked.
            if (xelement.Name.LocalName != "Workbook")
                throw new ArgumentException(string.Format("Элемент {0} не соответствует типу Workbook",
                                                          xelement.Name.LocalName));

            // A new dictionary on each call keeps Add from throwing on duplicate keys when Fill
            // runs more than once.
            _stylesDictionary = new Dictionary<string, string>();

            // Все заказчики
            var blue_text_lgIndex = xelement.FindCellStyleByIndex(11, 2);
            // Positional lookup of 1-based row 11, column 2 in the first worksheet's table,
            // counted with Index and MergeAcross as FindElementByIndex does; a missing cell stores
            // null rather than throwing.
            _stylesDictionary.Add("blue_text_lg", blue_text_lgIndex);

            // Same positional lookup at row 13, column 2.
            var blue_text_smIndex = xelement.FindCellStyleByIndex(13, 2);
            _stylesDictionary.Add("blue_text_sm", blue_text_smIndex);

            // The range's RefersTo address is parsed into a row and a column, then that cell's
            // StyleID is read. The name must exist in the workbook's Names, or the lookup throws.
            var text_bold_lg = xelement.FindCellStyleByNamedRange("Text_bold_lg");
            _stylesDictionary.Add("text_bold_lg", text_bold_lg);

            var text_bold_md = xelement.FindCellStyleByNamedRange("Text_bold_md");
            _stylesDictionary.Add("text_bold_md", text_bold_md);

            var text_italic = xelement.FindCellStyleByNamedRange("Text_italic");
            _stylesDictionary.Add("text_italic", text_italic);

            // The key table_header differs from the range name; TableHeader_Default reads this
            // key.
            var table_header_default = xelement.FindCellStyleByNamedRange("Table_header_default");
            _stylesDictionary.Add("table_header", table_header_default);

            var table_header_font_8 = xelement.FindCellStyleByNamedRange("Table_Header_font_8");
            _stylesDictionary.Add("table_header_font_8", table_header_font_8);

            var border_thin = xelement.FindCellStyleByNamedRange("Border_thin");
            _stylesDictionary.Add("border_thin", border_thin);

            var border_thin_text_bold = xelement.FindCellStyleByNamedRange("Border_thin_text_bold");
            _stylesDictionary.Add("border_thin_text_bold", border_thin_text_bold);

            var border_thin_text_left = xelement.FindCellStyleByNamedRange("Border_thin_text_left");
            _stylesDictionary.Add("border_thin_text_left", border_thin_text_left);

            var border_thin_text_left_bold = xelement.FindCellStyleByNamedRange("Border_thin_text_left_bold");
            _stylesDictionary.Add("border_thin_text_left_bold", border_thin_text_left_bold);

            var border_thin_text_right_bold = xelement.FindCellStyleByNamedRange("Border_thin_text_right_bold");
            _stylesDictionary.Add("border_thin_text_right_bold", border_thin_text_right_bold);

            var border_thin_text_bold_yellow = xelement.FindCellStyleByNamedRange("Border_thin_text_bold_yellow");
            _stylesDictionary.Add("border_thin_text_bold_yellow", border_thin_text_bold_yellow);



            var border_thin_text_left_yellow_bold = xelement.FindCellStyleByNamedRange("Border_thin_text_left_yellow_bold");
            _stylesDictionary.Add("border_thin_text_left_yellow_bold", border_thin_text_left_yellow_bold);

            var border_thin_text_right_bold_yellow = xelement.FindCellStyleByNamedRange("Border_thin_text_right_bold_yellow");
            _stylesDictionary.Add("border_thin_text_right_bold_yellow", border_thin_text_right_bold_yellow);

            // Stored under table_row_light and exposed as LeftColumn_Default.
            var table_row_style = xelement.FindCellStyleByNamedRange("Table_row_light");
            _stylesDictionary.Add("table_row_light", table_row_style);

            var table_row_light_text_left = xelement.FindCellStyleByNamedRange("Table_row_light_text_left");
            _stylesDictionary.Add("table_row_light_text_left", table_row_light_text_left);

            var column_yellow = xelement.FindCellStyleByNamedRange("Column_yellow");
            _stylesDictionary.Add("column_yellow", column_yellow);

            var column_text_left_yellow = xelement.FindCellStyleByNamedRange("Column_text_left_yellow");
            _stylesDictionary.Add("column_text_left_yellow", column_text_left_yellow);

            var block_default = xelement.FindCellStyleByNamedRange("Block_default");
            _stylesDictionary.Add("block_default", block_default);

            var block_weekend = xelement.FindCellStyleByNamedRange("Block_weekend");
            _stylesDictionary.Add("block_weekend", block_weekend);

            var block_dayoff = xelement.FindCellStyleByNamedRange("Block_dayoff");
            _stylesDictionary.Add("block_dayoff", block_dayoff);

            var block_yellow = xelement.FindCellStyleByNamedRange("Block_yellow");
            _stylesDictionary.Add("block_yellow", block_yellow);

            var rightColumnDefault = xelement.FindCellStyleByNamedRange("Right_column_default");
            _stylesDictionary.Add("right_column_default", rightColumnDefault);

            var calendarTopDefault = xelement.FindCellStyleByNamedRange("Calendar_top_default");
            _stylesDictionary.Add("calendar_top_default", calendarTopDefault);

            var calendarBottomDefault = xelement.FindCellStyleByNamedRange("Calendar_bottom_default");
            _stylesDictionary.Add("calendar_bottom_default", calendarBottomDefault);

            var calendarTopWeekend = xelement.FindCellStyleByNamedRange("Calendar_weekend_top");
            _stylesDictionary.Add("calendar_weekend_top", calendarTopWeekend);

            var calendarBottomWeekend = xelement.FindCellStyleByNamedRange("Calendar_weekend_bottom");
            _stylesDictionary.Add("calendar_weekend_bottom", calendarBottomWeekend);

            // Range names are matched exactly, case and underscores included, so the template must
            // define this one as CalendarDayoff_top.
            var calendarDayoffTop = xelement.FindCellStyleByNamedRange("CalendarDayoff_top");
            _stylesDictionary.Add("calendar_dayoff_top", calendarDayoffTop);

            var calendarDayoffBottom = xelement.FindCellStyleByNamedRange("Calendar_dayoof_bottom");
            _stylesDictionary.Add("calendar_dayoof_bottom", calendarDayoffBottom);

            var type_Percent = xelement.FindCellStyleByNamedRange("Type_Percent");
            _stylesDictionary.Add("type_Percent", type_Percent);

            var number2 = xelement.FindCellStyleByNamedRange("Number2");
            _stylesDictionary.Add("number2", number2);

            var footer_type_number = xelement.FindCellStyleByNamedRange("Footer_type_number");
            _stylesDictionary.Add("footer_type_number", footer_type_number);

            var total_percent = xelement.FindCellStyleByNamedRange("Total_percent");
            _stylesDictionary.Add("total_percent", total_percent);

            var total_number = xelement.FindCellStyleByNamedRange("Total_number");
            _stylesDictionary.Add("total_number", total_number);
        }
    }
}

/*
 * Static helpers for reading and writing spreadsheet parts through the Open XML SDK. Reading goes
 * from a workbook part to a worksheet found by its visible sheet name, then to a cell's text,
 * which is looked up in the shared string table when the cell stores an index. Writing goes the
 * other way: InsertTextInCell stores the text once in the shared string table, finds or creates
 * the row and then the cell in column order, and points the cell at that string.
 * GenerateDefaultStyleSheet builds a stylesheet whose cell format indexes 0 and 1 are the values
 * callers can pass as style_index.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using System;
using System.Linq;

namespace MediaPlanner.Excel
{
    public static class ExcelHelper
    {
        #region Métodos públicos

        /// <summary>
        /// Converts a 1-based column number to letters in bijective base 26, so there is no zero
        /// digit. For example, 28 gives remainder 1 ('B') and leaves 1, then remainder 0 ('A'), so
        /// the result is "AB". An index of 0 returns an empty string.
        /// </summary>
        public static string GetColumnName(uint column_index)
        {
            string cell_reference = string.Empty;

            while (column_index > 0)
            {
                uint remainder = (column_index - 1) % 26;
                cell_reference = (char)('A' + remainder) + cell_reference;
                column_index = (column_index - 1) / 26;
            }

            return cell_reference;
        }

        public static Worksheet GetWorkSheet(this WorkbookPart workbook_part, string sheet_name)
        {
            // The sheet name is matched exactly, and the sheet's relationship id is what locates
            // its part. If any link in the null-conditional chain is missing, rel_id is null and
            // the method throws.
            string rel_id = workbook_part?.Workbook?.Sheets?.Elements<Sheet>()
                                                            .Where(x => x.Name?.Value == sheet_name)
                                                            .Select(x => x.Id?.Value)
                                                            .FirstOrDefault();

            if (rel_id == null)
                throw new ImportExcel.ImportExcelException($"Sheet with name: {sheet_name} not found.");
            
            WorksheetPart part = (WorksheetPart)workbook_part?.GetPartById(rel_id);
            return part?.Worksheet;
        }

        /// <summary>
        /// Returns null for a cell with no inner text. Otherwise, for shared-string cells the
        /// stored number is a position in the table; for example, "3" selects the fourth child
        /// element. When string_table is null, the raw index text is returned.
        /// </summary>
        public static string GetInnerText(this SharedStringTablePart string_table, CellType cell)
        {
            string text = cell.InnerText;

            if (string.IsNullOrEmpty(text))
                return null;

            if (cell.DataType?.Value == CellValues.SharedString && string_table != null)
                text = string_table.SharedStringTable.Elements().ElementAt(int.Parse(cell.InnerText)).InnerText;

            return text;
        }

        /// <summary>
        /// Returns the zero-based position of the text, reusing an existing item when its InnerText
        /// matches exactly. On a miss, i has counted every item, so it is the index of the appended
        /// one. For example, three items and no match give 3.
        /// </summary>
        public static int InsertSharedStringItem(this SharedStringTablePart share_string_part, string text)
        {
            int i = 0;

            // Iterate through all the items in the SharedStringTable. If the text already exists, return its index.
            foreach (SharedStringItem item in share_string_part.SharedStringTable.Elements<SharedStringItem>())
            {
                if (item.InnerText == text)
                    return i;

                i++;
            }

            // The text does not exist in the part. Create the SharedStringItem and return its index.
            share_string_part.SharedStringTable.AppendChild(new SharedStringItem(new Text(text)));
            // The table is saved right after each new item is added.
            share_string_part.SharedStringTable.Save();

            return i;
        }

        /// <summary>
        /// An existing row with the same RowIndex is reused. A new row is appended after all
        /// current rows, whatever its index.
        /// </summary>
        public static Row InsertRowInWorksheet(this SheetData sheet_data, uint row_index)
        {
            Row row = sheet_data.Elements<Row>().FirstOrDefault(r => r.RowIndex != null && (uint)r.RowIndex == row_index);

            if (row == null)
            {
                row = new Row()
                {
                    RowIndex = row_index
                };

                sheet_data.Append(row);
            }

            return row;
        }

        /// <summary>
        /// Finds or creates the cell at the given coordinates, creating the row first through
        /// InsertRowInWorksheet if needed.
        /// </summary>
        public static Cell InsertCellInWorksheet(this SheetData sheet_data, uint row_index, uint column_index)
        {
            // If the cell already exists, returns it.
            string column_name = GetColumnName(column_index);
            string cell_reference = column_name + row_index.ToString();

            Row row = InsertRowInWorksheet(sheet_data, row_index);

            Cell ret_cell = row.Elements<Cell>().FirstOrDefault(c => c.CellReference != null && c.CellReference.Value == cell_reference);

            if (ret_cell != null)
                return ret_cell;

            // If the cell does not exist.
            Cell next_cell = row.Elements<Cell>().FirstOrDefault(cell => cell.CellReference?.Value != null &&
                                                                        (cell.CellReference.Value.Length > cell_reference.Length ||
                                                                         (cell.CellReference.Value.Length == cell_reference.Length &&
                                                                          string.Compare(cell.CellReference.Value, cell_reference, StringComparison.OrdinalIgnoreCase) > 0)));
            Cell new_cell = new Cell() { CellReference = cell_reference };
            
            row.InsertBefore(new_cell, next_cell);
            return new_cell;
        }

        public static void InsertTextInCell(SheetData sheet_data, SharedStringTablePart share_string_part, uint row_index, uint column_index, string text, uint? style_index = null)
        {
            // The string index is obtained before the cell is touched, and the cell then stores
            // that index as its value.
            int index = InsertSharedStringItem(share_string_part, text);
            Cell cell = InsertCellInWorksheet(sheet_data, row_index, column_index);
            // When no style is given, the cell keeps its current StyleIndex.
            cell.StyleIndex = style_index ?? cell.StyleIndex?.Value;
            cell.CellValue = new CellValue(index.ToString());
            // Marking the type as SharedString is what makes GetInnerText resolve the value
            // through the table instead of returning the number.
            cell.DataType = new EnumValue<CellValues>(CellValues.SharedString);
        }

        /// <summary>
        /// Each collection holds one entry, and its Count attribute matches the number of children
        /// appended. FontId, FillId and BorderId 0 in both cell formats refer to these single
        /// entries.
        /// </summary>
        public static Stylesheet GenerateDefaultStyleSheet()
        {
            Stylesheet stylesheet = new Stylesheet();
            Fonts fonts = new Fonts() { Count = 1, KnownFonts = true };

            Font font = new Font() { FontSize = new FontSize() { Val = 11.0 },
                                        FontName = new FontName() { Val = "Calibri" },
                                        FontFamilyNumbering = new FontFamilyNumbering() { Val = 2 },
                                        FontScheme = new FontScheme() { Val = FontSchemeValues.Minor } };

            fonts.Append(font);
            stylesheet.Append(fonts);

            Fills fills = new Fills() { Count = 1 };
            Fill fill = new Fill() { PatternFill = new PatternFill() { PatternType = PatternValues.None } };
            fills.Append(fill);
            stylesheet.Append(fills);

            Borders borders = new Borders() { Count = 1 };

            LeftBorder left_border = new LeftBorder() { Style = BorderStyleValues.Thin };
            left_border.Append(new Color() { Auto = true });

            TopBorder top_border = new TopBorder() { Style = BorderStyleValues.Thin };
            top_border.Append(new Color() { Auto = true });

            RightBorder right_border = new RightBorder() { Style = BorderStyleValues.Thin };
            right_border.Append(new Color() { Auto = true });

            BottomBorder bottom_border = new BottomBorder() { Style = BorderStyleValues.Thin };
            bottom_border.Append(new Color() { Auto = true });

            Border border = new Border() { LeftBorder = left_border,
                                            RightBorder = right_border,
                                            TopBorder = top_border,
                                            BottomBorder = bottom_border,
                                            DiagonalBorder = new DiagonalBorder()};

            borders.Append(border);
            stylesheet.Append(borders);

            // The order in which the formats are appended fixes their style indexes: 0 is the
            // left-aligned, bordered default, and 1 is the percentage format.
            CellFormats cell_formats = new CellFormats() { Count = 2 };

            CellFormat def_cell_format = new CellFormat() { NumberFormatId = 0, 
                                                            FormatId = 0, 
                                                            FontId = 0, 
                                                            BorderId = 0, 
                                                            FillId = 0, 
                                                            ApplyBorder = true, 
                                                            Alignment = new Alignment() { Horizontal = HorizontalAlignmentValues.Left }, 
                                                            ApplyAlignment = true };

            cell_formats.Append(def_cell_format);

            // Number format 10 is the built-in 0.00% percentage format. ApplyNumberFormat makes it
            // take effect.
            CellFormat percent_cell_format = new CellFormat() { NumberFormatId = 10U, 
                                                                FormatId = 0, 
                                                                FontId = 0, 
                                                                BorderId = 0, 
                                                                FillId = 0, 
                                                                ApplyNumberFormat = true };

            cell_formats.Append(percent_cell_format);
            stylesheet.Append(cell_formats);

            return stylesheet;
        }

        #endregion
    }
}

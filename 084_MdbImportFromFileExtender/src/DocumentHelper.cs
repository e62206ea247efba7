/*
 * Reads an import file into a list of ParsedMediaRow, one per row, from either the first worksheet
 * of an xlsx workbook or a delimited text file. The header row is kept as element 0. Each parser
 * checks the path first. On an empty path, a missing file or any exception it shows a localized
 * error box and returns null, so a null result means the user has already been told.
 */
using ClosedXML.Excel;
using MdbImportFromFileExtender.Model;
using MdbImportFromFileExtender.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;

namespace MdbImportFromFileExtender
{
    public static class DocumentHelper
    {
        public static List<ParsedMediaRow> ParseXlsxFile(string pathToFile)
        {
            try
            {
                if (string.IsNullOrEmpty(pathToFile))
                {
                    System.Windows.MessageBox.Show(Resources.msgNoFileName, Resources.msgErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                    return null;
                }

                if (!System.IO.File.Exists(pathToFile))
                {
                    System.Windows.MessageBox.Show(Resources.msgNoFile, Resources.msgErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                    return null;
                }

                var parsedData = new List<ParsedMediaRow>();
                var wb = new XLWorkbook(pathToFile);

                // Only the first worksheet is read. RangeUsed limits rows to the used block, and
                // the always-true predicate keeps every row in it.
                var data = wb.Worksheets
                    .First()
                    .RangeUsed()
                    .RowsUsed(r => true)
                    .ToArray();

                var dataColumns = new List<string>();
                if (data.Length > 0)
                foreach (var cell in data[0].Cells())
                {
                    dataColumns.Add(cell.Value.ToString());
                }

                if (data.Length > 0)
                for (int r = 0; r < data.Length; r++)
                {
                    // The header's cell count sets the array size, and the break stops filling at
                    // that width, so no row yields more values than the header has columns.
                    string[] items = new string[dataColumns.Count];
                    int i = 0;
                    foreach (var c in data[r].Cells())
                    {
                        if (i == dataColumns.Count) break;
                        items[i] = c.Value.ToString();
                        i++;
                    }

                    var parserRow = new ParsedMediaRow(items);

                    parsedData.Add(parserRow);
                }

                return parsedData;
            }
            catch
            {
                System.Windows.MessageBox.Show(Resources.msgExcelReadingError, Resources.msgErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
            }

            return null;
        }
        public static List<ParsedMediaRow> ParseCsvFile(string pathToFile, char separator,int encodingCodePage)
        {
            try
            {
                if (string.IsNullOrEmpty(pathToFile))
                {
                    System.Windows.MessageBox.Show(Resources.msgNoFileName, Resources.msgErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                    return null;
                }

                if (!System.IO.File.Exists(pathToFile))
                {
                    System.Windows.MessageBox.Show(Resources.msgNoFile, Resources.msgErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                    return null;
                }

                // GetEncoding throws for an unknown code page, and the catch below reports that as
                // a CSV reading error.
                var encoding = System.Text.Encoding.GetEncoding(encodingCodePage);

                var strLines = File.ReadAllLines(pathToFile, encoding);
                var parsedData = new List<ParsedMediaRow>();

                var dataColumns = new List<string>();
                if(strLines.Length > 0) dataColumns.AddRange(strLines[0].Split(separator));
                        
                if(strLines.Length>0)    
                for (int r = 0; r < strLines.Length; r++)
                {
                    // CSV rows are not fitted to the header width. Each line's Split result is
                    // passed as it is, so row lengths can differ, and a separator inside quotes
                    // still splits. For example, "a;b;;" with ';' gives ["a","b","",""].
                    var parserRow = new ParsedMediaRow(strLines[r].Split(separator));

                    parsedData.Add(parserRow);
                }

                return parsedData;
            }
            catch
            {
                System.Windows.MessageBox.Show(Resources.msgCsvReadingError, Resources.msgErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
            }

            return null;
        }
    }
}

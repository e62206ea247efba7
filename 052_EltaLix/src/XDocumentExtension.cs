/*
 * Extension methods that build and read SpreadsheetML trees with LINQ to XML. The writing methods
 * append Cell elements to a Row and Row elements to a Table, in the namespace of the element they
 * are added to. The reading methods start at the Workbook and search the first Worksheet's Table.
 * They find rows and cells by 1-based position, honouring Index and MergeAcross attributes, and
 * resolve named ranges by parsing their R1C1 RefersTo address. ExcelStyles uses the style lookups
 * to read StyleID values from a template.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using ReportService.Interfaces;

namespace EltaLix
{
    public static class XDocumentExtension
    {

        #region XElement

        /// <summary>
        /// NaN is written as an empty String cell instead of the text NaN under a numeric type;
        /// every other value keeps the requested type.
        /// </summary>
        public static void NextCell(this XElement xelement, double value, TypeFormat typeFormat = TypeFormat.None, int mergeAcross = 0, int mergeDown = 0, string styleId=null)
        {
            object val = value;
            if (double.IsNaN(value))
            {
                val = string.Empty;
                typeFormat = TypeFormat.None;
            }
            NextCell(xelement, val, typeFormat, mergeAcross, mergeDown, styleId);
            
        }

        /// <summary>
        /// Only a Row element is accepted. MergeAcross, MergeDown and StyleID are added only when
        /// they are positive or non-empty, so the default arguments give a bare cell with one Data
        /// child.
        /// </summary>
        public static void NextCell(this XElement xelement, object text, TypeFormat typeFormat = TypeFormat.None, int mergeAcross = 0, int mergeDown = 0, string styleId = null)
        {
            if (xelement.Name.LocalName != "Row")
                throw new ArgumentException(string.Format("Нельзя добавить элемент Cell в {0}", xelement.Name.LocalName));

            var epNamespace = xelement.Name.Namespace;
            var cell = new XElement(epNamespace + "Cell");
            if (mergeAcross > 0)
                cell.Add(new XAttribute(epNamespace + "MergeAcross", mergeAcross));
            if (mergeDown > 0)
                cell.Add(new XAttribute(epNamespace + "MergeDown", mergeDown));
            if(!string.IsNullOrEmpty(styleId))
                cell.Add(new XAttribute(epNamespace + "StyleID", styleId));

            var data = new XElement(epNamespace + "Data");
            // TypeFormat.None becomes String; any other member is written under its enum name as
            // the Data Type.
            if (typeFormat != TypeFormat.None)
                data.Add(new XAttribute(epNamespace + "Type", typeFormat.ToString()));
            else
                data.Add(new XAttribute(epNamespace + "Type", "String"));

            // The invariant culture keeps the decimal separator a dot whatever the machine's
            // locale; a null text becomes an empty string.
            data.Value = string.Format("{0}", Convert.ToString(text, CultureInfo.InvariantCulture));

            cell.Add(data);

            xelement.Add(cell);
        }

        /// <summary>
        /// Appends rowOffset empty rows to a Table, then one row whose text cell follows colOffset
        /// empty cells. For example, rowOffset 2 and colOffset 1 add two blank rows and then a row
        /// with the text in its second cell. Offsets are counted from what the table already holds,
        /// and the text is always typed String.
        /// </summary>
        public static void SetRow(this XElement xelement, object text, int rowOffset = 0, int colOffset = 0, string styleId=null)
        {
            if (xelement.Name.LocalName != "Table")
                throw new ArgumentException(string.Format("Нельзя добавить элемент Row в {0}", xelement.Name.LocalName));

            
            for (int i = 0; i < rowOffset; i++)
                xelement.Add(new XElement(xelement.Name.Namespace + "Row"));

            var row = new XElement(xelement.Name.Namespace + "Row");

            var cell = new XElement(xelement.Name.Namespace + "Cell");
            if (!string.IsNullOrEmpty(styleId))
                cell.Add(new XAttribute(xelement.Name.Namespace + "StyleID", styleId));

            var data = new XElement(xelement.Name.Namespace + "Data",
                                    new XAttribute(xelement.Name.Namespace + "Type", "String"));
            data.Value = string.Format("{0}", text);
            cell.Add(data);

            for (int i = 0; i < colOffset; i++)
                row.Add(new XElement(xelement.Name.Namespace + "Cell"));

            row.Add(cell);
            
            xelement.Add(row);
        }

        public static XElement FindRowByIndex(this XElement xelement, int rowIndex)
        {
            if (xelement.Name.LocalName != "Workbook")
                throw new ArgumentException(
                    string.Format("Неправильно выбран элемент {0} для поиска Row. Для поиска выберите элемент Workbook",
                                  xelement.Name.LocalName));

            // Only the first Worksheet and its first Table are searched; First throws if either is
            // absent.
            return xelement.Elements().First(el => el.Name.LocalName == "Worksheet").Elements().First(
                el => el.Name.LocalName == "Table").Elements().Where(
                    el => el.Name.LocalName == "Row").FindElementByIndex(rowIndex);
        }

        public static XElement FindCellByIndex(this XElement xelement, int rowIndex, int colIndex)
        {
            var row = xelement.FindRowByIndex(rowIndex);
            if (row != null)
                return row.Elements().Where(el => el.Name.LocalName == "Cell").FindElementByIndex(colIndex);
            else
                return null;
        }

        /// <summary>
        /// Tracks a 1-based position while walking the elements. An element without Index sits one
        /// after the previous position, one with Index jumps to that value, and MergeAcross moves
        /// past the merged span. For example, cells [none], [Index=4 MergeAcross=2] and [none] sit
        /// at 1, 4 and 7, so asking for 5 or 6 returns null. If several elements land on the index,
        /// the last one wins.
        /// </summary>
        private static XElement FindElementByIndex(this System.Collections.Generic.IEnumerable<XElement> xelements,
                                                   int index)
        {
            XElement result = null;
            int curIndex = 0;
            foreach (var row in xelements)
            {
                var indexAttribute = row.Attributes().FirstOrDefault(x => x.Name.LocalName == "Index");
                if (indexAttribute == null)
                {
                    curIndex++;
                }
                else
                {
                    curIndex = Convert.ToInt32(indexAttribute.Value);    
                }

                if (curIndex == index)
                    result = row;

                var mergeAcrossAttribute = row.Attributes().FirstOrDefault(x => x.Name.LocalName == "MergeAcross");
                if (mergeAcrossAttribute != null)
                {
                    curIndex = curIndex + Convert.ToInt32(mergeAcrossAttribute.Value);
                }
            }

            return result;
        }
        #endregion

        #region FindStyle

        public static string FindCellStyleByIndex(this XElement xelement, int rowIndex, int colIndex)
        {
            var cell = xelement.FindCellByIndex(rowIndex, colIndex);
            if (cell == null)
                return null;

            return cell.GetStyle();
        }

        public static string FindCellStyleByNamedRange(this XElement xelement, string namedRange)
        {
            var cell = xelement.FindCellByNamedRange(namedRange);
            if (cell == null)
                return null;

            return cell.GetStyle();

        }

        public static XElement FindCellByNamedRange(this XElement xelement, string namedRange)
        {
            // A missing Names element or an unknown range name makes this chain throw rather than
            // return null.
            var refersTo = xelement.Elements().First(el => el.Name.LocalName == "Names").Elements().Where(
                el => el.Name.LocalName == "NamedRange"
                    && el.Attributes().Any(attr => attr.Name.LocalName == "Name" && attr.Value == namedRange))
                .FirstOrDefault()
                .Attributes()
                .FirstOrDefault(attr => attr.Name.LocalName == "RefersTo").Value;

            // RefersTo is in R1C1 form, such as Sheet1!R11C2. For the row, the sheet prefix, the
            // C-number part and the letter R are removed, leaving 11. For the column, the prefix,
            // the R-number part and the letter C are removed, leaving 2.
            var rowIndex = Convert.ToInt32(Regex.Replace(refersTo, ".+!|C[0-9]+|R", ""));
            var colIndex = Convert.ToInt32(Regex.Replace(refersTo, ".+!|R[0-9]+|C", ""));
            return xelement.FindCellByIndex(rowIndex, colIndex);
        }

        private static string GetStyle(this XElement xelement)
        {
            // Returns null when the cell has no StyleID, and callers pass that null through as the
            // style.
            var styleAttribute = xelement.Attributes().FirstOrDefault(attr => attr.Name.LocalName == "StyleID");

            if (styleAttribute != null)
            {
                return styleAttribute.Value;
            }

            return null;
        }
        #endregion
    }
}

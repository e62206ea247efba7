/*
 * Turns an HTML fragment into simpler HTML: each top-level table becomes a pre block of
 * space-aligned columns, and every other top-level node becomes its decoded text, with pieces
 * joined by br tags. ConvertHtmlToTxt walks the top-level nodes, and GetMaxTextLength sizes each
 * column from every row of the same table. If nothing parses, or anything throws, the caller's own
 * builder comes back unchanged.
 */
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;

namespace HtmlConvertor
{
    public class Convertor
    {
        public StringBuilder ConvertHtmlToTxt(StringBuilder decodingHtml)
        {
            try
            {
                var doc = new HtmlDocument();
                // Entities are decoded once, by GetText, and text is re-encoded on output, so
                // escaped markup in the input comes out as visible text.
                doc.LoadHtml(decodingHtml.ToString());

                var root = doc.DocumentNode;
                if (root.ChildNodes.Count == 0)
                {
                    // This returns the same instance that was passed in, not a copy.
                    return decodingHtml;
                }

                var result = string.Empty;
                foreach (var node in root.ChildNodes)
                {
                    if (node.Name.ToLower() == "table")
                    {
                        result += "<pre>";
                        foreach (var childNode in GetRows(node))
                        {
                            var cells = GetElements(childNode);
                            for (var j = 0; j < cells.Count; j++)
                            {
                                var column = cells[j];
                                // Width is measured on decoded text before encoding, so a cell
                                // reading a & b counts 5 characters even though it is written out
                                // with &amp;.
                                var maxLength = GetMaxTextLength(node, j);
                                var value = GetText(column);
                                // An empty cell is padded like any other, so later cells in
                                // that row stay in their column.
                                if (value.Length < maxLength)
                                {
                                    value = value + new String(' ', maxLength - value.Length);
                                }
                                // Two spaces separate the columns. For example, with cells "a" and
                                // "abc" in column 0, maxLength is 3, so "a" gets two pad spaces
                                // and then two separator spaces.
                                value = value + new String(' ', 2);
                                result += WebUtility.HtmlEncode(value);
                            }

                            result += "\r\n";
                        }
                        result += "</pre>";
                    }
                    else
                    {
                        var text = GetText(node);
                        if (!string.IsNullOrWhiteSpace(text))
                        {
                            // The separator goes only between non-empty pieces, so whitespace-only
                            // nodes add no blank lines. Text after a table still gets one, because
                            // the pre block has already filled result.
                            if (!string.IsNullOrEmpty(result))
                            {
                                result += "<br />";
                            }
                            result += WebUtility.HtmlEncode(text);
                        }
                    }

                }

                return new StringBuilder(result);
            }
            catch (Exception)
            {
            }
            return decodingHtml;
        }

        private int GetMaxTextLength(HtmlNode node, int columnNum)
        {
            var result = 0;
            foreach (var childNode in GetRows(node))
            {
                var cells = GetElements(childNode);
                // Rows with too few cells are skipped, so ragged rows don't throw; they just don't
                // count toward that column's width.
                if (cells.Count> columnNum)
                {
                    var columnNode = cells[columnNum];
                    result = Math.Max(result, GetText(columnNode).Length);
                }
            }
            return result;
        }

        /// <summary>
        /// The table's rows, also those inside thead, tbody and tfoot; the whitespace between
        /// tags is neither a row nor a cell.
        /// </summary>
        private static IEnumerable<HtmlNode> GetRows(HtmlNode table)
        {
            return GetElements(table).SelectMany(n => n.Name.ToLower() == "thead" || n.Name.ToLower() == "tbody" || n.Name.ToLower() == "tfoot"
                ? GetElements(n) : new List<HtmlNode> { n });
        }

        private static List<HtmlNode> GetElements(HtmlNode node)
        {
            // Only element nodes count, so text, whitespace and comment nodes never become rows or
            // cells.
            return node.ChildNodes.Where(n => n.NodeType == HtmlNodeType.Element).ToList();
        }

        private static string GetText(HtmlNode node)
        {
            // The fallback gives callers a non-null string for their Length checks.
            return WebUtility.HtmlDecode(node.InnerText) ?? string.Empty;
        }
    }
}

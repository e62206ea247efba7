using System.Text;
using HtmlConvertor;
using Xunit;

namespace SmallLibraries.Tests
{
    public class HtmlConvertorTests
    {
        [Fact]
        public void TableBecomesAlignedColumns()
        {
            var html = new StringBuilder("<p>Top</p><table><tr><td>ab</td><td></td><td>x</td></tr><tr><td>abcde</td><td>z</td><td>y</td></tr></table>");

            var text = new Convertor().ConvertHtmlToTxt(html).ToString();

            Assert.Equal("Top<pre>ab        x  \r\nabcde  z  y  \r\n</pre>", text);
        }

        [Fact]
        public void IndentedTableWithTbodyHasOneLinePerRow()
        {
            var html = new StringBuilder("<table>\n  <tbody>\n    <tr>\n      <td>ab</td>\n      <td>x</td>\n    </tr>\n"
                + "    <tr>\n      <td>abcde</td>\n      <td>y</td>\n    </tr>\n  </tbody>\n</table>\n");

            var text = new Convertor().ConvertHtmlToTxt(html).ToString();

            Assert.Equal("<pre>ab     x  \r\nabcde  y  \r\n</pre>", text);
        }

        [Fact]
        public void EscapedTagIsShownAsWritten()
        {
            var html = new StringBuilder("<p>Use &lt;b&gt; for bold</p>");

            var text = new Convertor().ConvertHtmlToTxt(html).ToString();

            Assert.Equal("Use &lt;b&gt; for bold", text);
        }
    }
}

using System.Linq;
using System.Windows.Forms;
using Solrovan.Parser;
using Xunit;

namespace SmallLibraries.Tests
{
    /// <summary>
    /// 074: the log analyser's settings control edits a copy of its source; the text box shows
    /// and takes the expression of the type chosen above it.
    /// </summary>
    public class SettingsEditorTests
    {
        [Fact]
        public void EditsGoToTheExpressionOfTheChosenTypeInTheCopyAndTheSourceStays()
        {
            var source = new LogAnalyserSettings { LogFilesDirectory = "/var/log/air", ExcludeExpression = "debug", ErrorExpression = "error", InformationExpression = null };
            using (var editor = new SettingsEditor { Source = source })
            {
                var type = (ComboBox)editor.Controls.Find("cmbExpressionType", true).Single();
                var text = editor.Controls.Find("txtExpression", true).Single();
                Assert.Equal("debug", text.Text);

                type.SelectedIndex = 1;
                Assert.Equal("error", text.Text);
                text.Text = "error | exception";
                type.SelectedIndex = 3;
                Assert.Equal("", text.Text);
                text.Text = "started";
                editor.Controls.Find("txtLogPath", true).Single().Text = "/srv/logs";
                type.SelectedIndex = 1;
                Assert.Equal("error | exception", text.Text);

                Assert.Equal(("error | exception", "started", "/srv/logs", "debug"),
                    (editor.Data.ErrorExpression, editor.Data.InformationExpression, editor.Data.LogFilesDirectory, editor.Data.ExcludeExpression));
                Assert.Equal(("error", null, "/var/log/air"), (source.ErrorExpression, source.InformationExpression, source.LogFilesDirectory));
            }
        }

        [Fact]
        public void AnotherSourceShowsItsOwnExpressionAndTypingWithoutASourceIsIgnored()
        {
            using (var editor = new SettingsEditor())
            {
                var text = editor.Controls.Find("txtExpression", true).Single();
                var path = editor.Controls.Find("txtLogPath", true).Single();
                path.Text = "/srv/logs";

                editor.Source = new LogAnalyserSettings { ExcludeExpression = "debug" };
                Assert.Equal("debug", text.Text);
                editor.Source = new LogAnalyserSettings { ExcludeExpression = "trace" };
                Assert.Equal("trace", text.Text);

                editor.Source = null;
                text.Text = "error";
                path.Text = "/var/log";
                Assert.Null(editor.Data);
            }
        }
    }
}

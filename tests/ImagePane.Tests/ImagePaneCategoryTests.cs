using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Host;
using ImagePane.Plugin.ViewModel;
using Solrovan;
using Solrovan.Practices.Prism.Extender.View;
using Xunit;

namespace ImagePane.Tests
{
    public class ImagePaneCategoryTests : IDisposable
    {
        private readonly PluginHost _host = new PluginHost();
        // One folder for every run: Mono's file dialog completes the typed name from the names it opened before.
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "ImagePane.Tests.Category");
        private readonly List<string> _offered = new List<string>();

        public void Dispose()
        {
            _host.Shutdown();
            Directory.Delete(_dir, true);
        }

        private class PaneView : IView
        {
            public object DataContext { get; set; }
        }

        /// <summary>
        /// Runs the command and plays the user: each modal dialog (the file dialog, then the host's
        /// category browser) gets the next text, after what it offered is noted.
        /// </summary>
        private void Run(Action command, params string[] texts)
        {
            var answers = new Queue<string>(texts);
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.AcceptButton != null);
                    if (dialog == null || answers.Count == 0)
                        return;
                    var box = All(dialog).First(c => c is TextBox || c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown);
                    _offered.Add(box.Text);
                    box.Text = answers.Dequeue();
                    ((Button)dialog.AcceptButton).PerformClick();
                };
                timer.Start();
                command();
            }
        }

        private static IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        [Fact]
        public void Category_chosen_for_a_picture_is_kept_in_the_panes_node_and_offered_next_time()
        {
            Directory.CreateDirectory(_dir);
            var file = Path.Combine(_dir, "cover.png");
            File.WriteAllBytes(file, new byte[0]);
            _host.Start(new[] { "load ImagePanePlugin" });
            var node = new ValueNode("ImagePane");
            var pane = new ImagePaneViewModel(new PaneView(), 0, node) { CurrentMediaElem = new HostMediaElem { DbId = 7, Type = MediaType.eMusic } };

            Run(pane.AddFileCommand.Execute, file, "eMusic Covers;Art");
            Assert.Equal(new[] { "Covers", "Art" }, pane.MediaItemCollection.Single().Categories.Select(c => c.Name));
            Assert.Equal("Covers", node.GetValue("SelectedCategory"));

            // The pane of the next item, over the same node.
            var next = new ImagePaneViewModel(new PaneView(), 0, node) { CurrentMediaElem = new HostMediaElem { DbId = 8, Type = MediaType.eMusic } };
            Run(next.AddFileCommand.Execute, file, "eMusic Art");

            Assert.Equal("eMusic ", _offered[1]);
            Assert.Equal("eMusic Covers", _offered[3]);
            Assert.Equal("Art", node.GetValue("SelectedCategory"));
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Host;
using ImagePane.Plugin;
using ImagePane.Plugin.Model;
using ImagePane.Plugin.ViewModel;
using Solrovan;
using Solrovan.ExtProperty;
using Solrovan.Practices.Prism.Extender.View;
using Xunit;

namespace ImagePane.Tests
{
    public class ImagePaneTests : IDisposable
    {
        private readonly PluginHost _host = new PluginHost();
        // One folder for every run: Mono's file dialog completes the typed name from the names it opened before.
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "ImagePane.Tests");

        public ImagePaneTests()
        {
            Directory.CreateDirectory(_dir);
        }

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
        /// A media item of the host with the given database id (0: not stored).
        /// </summary>
        private static IMediaElem MediaItem(uint db_id)
        {
            return new HostMediaElem { DbId = db_id };
        }

        /// <summary>
        /// Answers the modal dialogs that a command opens (the file dialog, then the host's category
        /// browser) as a person would: types the next text into the dialog's text box and presses
        /// its OK button.
        /// </summary>
        private sealed class DialogAnswers : IDisposable
        {
            private readonly Queue<string> _texts;
            private readonly Timer _timer = new Timer { Interval = 100 };

            public DialogAnswers(params string[] texts)
            {
                _texts = new Queue<string>(texts);
                _timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.AcceptButton != null);
                    if (dialog == null || _texts.Count == 0)
                        return;
                    var box = All(dialog).First(c => c is TextBox || c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown);
                    box.Text = _texts.Dequeue();
                    ((Button)dialog.AcceptButton).PerformClick();
                };
                _timer.Start();
            }

            private static IEnumerable<Control> All(Control parent)
            {
                return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
            }

            public void Dispose()
            {
                _timer.Dispose();
            }
        }

        private ImagePaneViewModel Pane(IMediaElem item)
        {
            var pane = new ImagePaneViewModel(new PaneView(), 0, new ValueNode("ImagePane"));
            pane.CurrentMediaElem = item;
            return pane;
        }

        [Fact]
        public void Adding_a_picture_file_puts_it_in_the_list_and_delete_takes_it_out()
        {
            var file = Path.Combine(_dir, "cover.png");
            File.WriteAllBytes(file, new byte[0]);
            Assert.False(Pane(MediaItem(0)).AddFileCommand.CanExecute());
            var pane = Pane(MediaItem(7));
            Assert.True(pane.AddFileCommand.CanExecute());
            Assert.False(pane.DeleteCommand.CanExecute());

            using (new DialogAnswers(file, "eMusic Covers"))
                pane.AddFileCommand.Execute();

            var added = Assert.Single(pane.MediaItemCollection);
            Assert.Equal(file, added.Location.LocationPath);
            Assert.Equal(MediaItemState.Inserted, added.State);
            Assert.Equal("Covers", added.Categories.Single().Name);

            pane.SelectedMediaItems = new List<MediaItemWithState> { added };
            Assert.True(pane.DeleteCommand.CanExecute());
            pane.DeleteCommand.Execute();
            Assert.Empty(pane.MediaItemCollection);
        }

        [Fact]
        public void Save_plugin_gives_the_pictures_of_an_item_as_the_pane_left_them()
        {
            _host.Start(new[] { "load ImagePanePlugin" });
            var fields = _host.DefineExtensionPoint("MediaElemFields", typeof(IExtPropertyProvider)).CreateExtenders("MediaElemFields");
            IExtPropertyProvider saver = fields.OfType<ImagePaneSavePlugin>().Single();
            var images = saver.Properties.Single(p => p.UID == "ImagePanePropertyInfo");
            var count = saver.Properties.Single(p => p.UID == "ImagePaneCountPropertyInfo");
            var item = MediaItem(7);
            // No media database: nothing is linked to the item.
            Assert.Equal("", saver.GetProperty(item, images).ToString());
            Assert.Equal("", saver.GetProperty(item, count).ToString());

            var file = Path.Combine(_dir, "cover.png");
            File.WriteAllBytes(file, new byte[0]);
            var pane = Pane(item);
            using (new DialogAnswers(file, "eMusic Covers"))
                pane.AddFileCommand.Execute();
            pane.SaveChangesAndClose();

            Assert.Equal(file, saver.GetProperty(item, images).ToString());
        }

        [Fact]
        public void Pictures_added_for_one_item_are_not_shown_or_saved_for_the_next_item_of_the_pane()
        {
            var file = Path.Combine(_dir, "cover.png");
            File.WriteAllBytes(file, new byte[0]);
            var pane = Pane(MediaItem(7));
            using (new DialogAnswers(file, "eMusic Covers"))
                pane.AddFileCommand.Execute();

            var next = MediaItem(8);
            pane.CurrentMediaElem = next;
            Assert.Empty(pane.MediaItemCollection);
            pane.SaveChangesAndClose();
            Assert.Null(next.DynamicData.GetProperty("ImagePanePropertyInfo"));
        }
    }
}

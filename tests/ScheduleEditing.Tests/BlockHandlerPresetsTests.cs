using System;
using System.Linq;
using System.Windows.Forms;
using D3API.Common.BlockHandler;
using D3API.Common.Forms;
using Host;
using ScheduleHandler;
using Xunit;

namespace ScheduleEditing.Tests
{
    public class BlockHandlerPresetsTests
    {
        /// <summary>
        /// Runs the click while the user fills in the dialog it opens and presses OK.
        /// </summary>
        private static void Dialog<T>(Action click, Action<T> fill) where T : Form
        {
            bool done = false;
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                    if (dialog == null || done)
                        return;
                    done = true;
                    fill(dialog);
                    dialog.BeginInvoke(new Action(((Button)dialog.AcceptButton).PerformClick));
                };
                timer.Start();
                click();
            }
            Assert.True(done);
        }

        /// <summary>
        /// The block handler list page (031): its list saved as a preset in the media database
        /// comes back when the preset is picked.
        /// </summary>
        [Fact]
        public void HandlerListSavedAsAPresetIsLoadedBackFromIt()
        {
            using (var host = new PluginHost())
            using (var form = new Form())
            {
                host.Start(new[] { "load ScheduleHandler" });
                Assert.Empty(host.Errors);
                var page = host.Pages.Single(p => p.Id == "BlockHandlersList");
                Assert.True(page.Page.CreateChildWnd(form));
                form.Show();
                var handlers = (BlockHandlers)page.Object;
                var handler = new ActionArgumentFactory(handlers.AvailableExtenders).CreateActionArgument("BlockHandler");
                handler.UserName = "Morning IDs";
                handlers.ExtenderActions.Add(handler);
                page.Page.ObjectToGui(handlers);
                var buttons = ((ToolStrip)form.Controls.Find("toolStrip1", true).Single()).Items;

                Dialog<EditStringItemForm>(() => buttons["SaveAsPresetToolStripButton"].PerformClick(), d => d.StringName = "Morning");
                var list = (ListView)form.Controls.Find("HandlersListView", true).Single();
                list.Items[0].Selected = true;
                buttons["RemoveHandlerToolStripButton"].PerformClick();
                Assert.Empty(list.Items);

                Dialog<PresetItemsForm>(() => buttons["SelectPresetToolStripButton"].PerformClick(), d => d.Controls.OfType<ListBox>().Single().SelectedIndex = 0);
                var loaded = new BlockHandlers();
                Assert.True(page.Page.GuiToObject(loaded));
                Assert.Equal("Morning IDs", loaded.ExtenderActions.Single().UserName);
                Assert.IsType<IdJingleSubstSettings>(loaded.ExtenderActions.Single().ActionArgument);
            }
        }

        [Fact]
        public void PresetNameThatIsTakenIsRefused()
        {
            using (var host = new PluginHost())
            using (var form = new Form())
            {
                host.Start(new[] { "load ScheduleHandler" });
                var page = host.Pages.Single(p => p.Id == "BlockHandlersList");
                Assert.True(page.Page.CreateChildWnd(form));
                form.Show();
                var save = ((ToolStrip)form.Controls.Find("toolStrip1", true).Single()).Items["SaveAsPresetToolStripButton"];
                Dialog<EditStringItemForm>(() => save.PerformClick(), d => d.StringName = "Noon");
                Dialog<EditStringItemForm>(() => save.PerformClick(), d => d.StringName = "Night");

                bool refused = false;
                Dialog<EditStringItemForm>(() => save.PerformClick(), d =>
                {
                    d.StringName = "Noon";
                    ((Button)d.AcceptButton).PerformClick();
                    refused = d.DialogResult == DialogResult.None;
                    d.AcceptButton = d.CancelButton;
                });
                Assert.True(refused);
            }
        }
    }
}

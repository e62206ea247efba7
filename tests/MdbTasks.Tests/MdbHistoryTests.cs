using System;
using System.Linq;
using System.Windows.Forms;
using Host;
using Solrovan.Plugins;
using Xunit;

namespace MdbTasks.Tests
{
    /// <summary>
    /// 013's history action from the media item's context menu, against the host's media database
    /// (a TDS server of the test's own) and with its history window played by the user.
    /// </summary>
    public class MdbHistoryTests
    {
        private static readonly DateTime Inserted = new DateTime(2024, 5, 6, 7, 8, 9);
        private static readonly DateTime Deleted = new DateTime(2024, 6, 1, 10, 0, 5);

        /// <summary>
        /// The database's history of item 42: inserted by anna in two categories, deleted by boris.
        /// </summary>
        private static TdsPeer.Result History(string sql)
        {
            var result = new TdsPeer.Result
            {
                Names = new[] { "UserName", "HostName", "ModifyDate", "HOName", "PHName", "PHType", "ID_Number", "CategoryName", "attr_id" },
                Types = new[] { typeof(string), typeof(string), typeof(DateTime), typeof(string), typeof(string), typeof(int), typeof(string), typeof(string), typeof(int) },
            };
            if (!sql.Contains("@VPH_ID"))
                return result;
            if (sql.Contains("LIKE 'Type'"))
            {
                result.Rows.Add(new object[] { "anna", "STUDIO-2", Inserted, "Type", "Song", 3, "ID-7", null, null });
                result.Rows.Add(new object[] { "anna", "STUDIO-2", Inserted, "Name", "Song", 3, "ID-7", null, null });
                result.Rows.Add(new object[] { "anna", "STUDIO-2", Inserted, "AttrVal", "Song", 3, "ID-7", "Pop", 1 });
                result.Rows.Add(new object[] { "anna", "STUDIO-2", Inserted, "AttrVal", "Song", 3, "ID-7", "Rock", 1 });
            }
            else if (sql.Contains("LIKE 'Deleted'"))
                result.Rows.Add(new object[] { "boris", "STUDIO-3", Deleted, "Deleted", "Song", 3, "ID-7", null, null });
            return result;
        }

        /// <summary>
        /// Runs the history action on item 42 from the host's context menu; the user gets its
        /// window once it shows.
        /// </summary>
        private static void RunHistory(Action<MdbHistoryForm> user)
        {
            using (var db = new TdsPeer(History))
            using (var host = new PluginHost())
            {
                host.Start(new[]
                {
                    "database MDB \"Data Source=127.0.0.1," + db.Port + ";Initial Catalog=MDB;User ID=t;Password=t;Pooling=false;Connect Timeout=5\"",
                    "[MdbHistoryViewer] Solrovan.Plugins.MdbHistoryViewer, SolrovanPlugins013",
                });
                Assert.Empty(host.Errors);
                var action = host.Actions["Mdb.DeletedItemsContextMenu"].Single(a => a.Info.UID == "DeletesItemsHistory");
                Assert.False(action.CanDo("abc", null));
                Assert.True(action.CanDo("42", null));
                bool shown = false;
                FormScript.Run(() => action.Do("42", null), form =>
                {
                    if (!(form is MdbHistoryForm history) || !form.Visible)
                        return false;
                    shown = true;
                    user(history);
                    FormScript.Find<Button>(form, "btnClose").PerformClick();
                    return true;
                });
                Assert.True(shown);
            }
        }

        [Fact]
        public void HistoryActionShowsTheInsertAndTheDeleteOfTheItemFromTheHostsMediaDatabase()
        {
            string[][] rows = null;
            RunHistory(form => rows = FormScript.Find<ListView>(form, "lstPHHistory").Items.Cast<ListViewItem>()
                .Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToArray());

            Assert.Equal(new[]
            {
                new[] { Inserted.ToString(), "anna", "STUDIO-2", "Insert", "42", "Music", "Song", "Pop,Rock", "ID-7" },
                new[] { Deleted.ToString(), "boris", "STUDIO-3", "Delete", "42", "Music", "Song", "", "ID-7" },
            }, rows);
        }

        [Fact]
        public void ViewerCopiesItsSelectedRowsAsSemicolonSeparatedText()
        {
            string copied = null;
            RunHistory(form =>
            {
                FormScript.Find<ListView>(form, "lstPHHistory").Items[1].Selected = true;
                FormScript.Find<Button>(form, "btnCopyToClipboard").PerformClick();
                copied = Clipboard.GetText();
            });

            Assert.Equal(Deleted + ";boris;STUDIO-3;Delete;42;Music;Song;;ID-7" + Environment.NewLine, copied);
        }
    }
}

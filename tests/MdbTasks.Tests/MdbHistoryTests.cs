using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Host;
using Solrovan.Plugins;
using Xunit;

namespace MdbTasks.Tests
{
    public class MdbHistoryTests
    {
        [Fact]
        public void HistoryActionTakesAMediaItemIdAndAsksTheHostsMediaDatabase()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            try
            {
                using (var host = new PluginHost())
                {
                    host.Start(new[]
                    {
                        "database MDB \"Data Source=127.0.0.1," + port + ";Initial Catalog=MDB;User ID=t;Password=t;Connect Timeout=3\"",
                        "[MdbHistoryViewer] Solrovan.Plugins.MdbHistoryViewer, SolrovanPlugins013",
                    });
                    var action = host.Actions["Mdb.DeletedItemsContextMenu"].Single(a => a.Info.UID == "DeletesItemsHistory");
                    Assert.False(action.CanDo(null, null));
                    Assert.False(action.CanDo("abc", null));
                    Assert.True(action.CanDo("42", null));

                    // The database answers nothing: the action connects, fails, logs it and returns.
                    var accepted = listener.AcceptTcpClientAsync();
                    accepted.ContinueWith(t => t.Result.Close());
                    action.Do("42", null);
                    Assert.True(accepted.IsCompleted);
                }
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void ViewerCopiesItsSelectedRowsAsSemicolonSeparatedText()
        {
            using (var form = new MdbHistoryForm())
            {
                form.Show();
                var list = FormScript.Find<ListView>(form, "lstPHHistory");
                var date = new DateTime(2024, 5, 6, 7, 8, 9);
                list.Items.Add(Row(date, "Insert", "Rock"));
                list.Items.Add(Row(date, "Delete", "Pop,Rock"));
                list.Items[1].Selected = true;

                FormScript.Find<Button>(form, "btnCopyToClipboard").PerformClick();

                Assert.Equal(string.Format("{0};anna;STUDIO-2;Delete;42;Music;Song;Pop,Rock;ID-7", date) + Environment.NewLine, Clipboard.GetText());
            }
        }

        /// <summary>
        /// A row as the viewer's history loads add it: its history item in the Tag.
        /// </summary>
        private static ListViewItem Row(DateTime date, string operation, string categories)
        {
            var item_type = typeof(MdbHistoryViewer).GetNestedType("PhHistoryItem", BindingFlags.NonPublic);
            object item = Activator.CreateInstance(item_type);
            void Set(string field, object value) => item_type.GetField(field).SetValue(item, value);
            Set("NotEmpty", true);
            Set("Operation", operation);
            Set("PH_ID", 42);
            Set("PH_Type", MdbHistoryViewer.PHType.Music);
            Set("ID_Number", "ID-7");
            Set("PH_Name", "Song");
            Set("UserName", "anna");
            Set("HostName", "STUDIO-2");
            Set("ModifyDate", date);
            Set("Categories", categories.Split(',').ToList());
            return new ListViewItem(date.ToString()) { Tag = item };
        }
    }
}

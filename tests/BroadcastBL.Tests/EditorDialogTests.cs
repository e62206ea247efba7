using System;
using System.Collections.Generic;
using BroadcastBL.DataModel.Caches;
using BroadcastBL.DataModel.Contexts;
using BroadcastBL.DataModel.ModelProviders;
using BroadcastBL.Model;
using BroadcastBL.Model.Models;
using BroadcastBL.UI.ViewModels.Dialogs.Broadcasts;
using D23API.Base;
using Host;
using MdbTasks.Tests;
using Xunit;

namespace BroadcastBL.Tests
{
    public class EditorDialogTests
    {
        /// <summary>
        /// The editor's OK as WpfUtils runs it (check, then write back), without the window that
        /// it then closes: WpfUtils' own OK reads that window, whose WPF type Mono can't load.
        /// </summary>
        class Editor : BroadcastExtendedEditorViewModel
        {
            public bool Ok() => CheckViewModel() && ViewModelToModel();
        }

        [Fact]
        public void OkIsRefusedForABlankNameAndSavesNewAndDeletedBroadcasts()
        {
            // The host's broadcast database (a TDS server of the test's own): one network and no
            // broadcasts; a row that 085's manager writes gets id 5.
            var batches = new List<string>();
            TdsPeer.Result Answer(string sql)
            {
                lock (batches)
                    batches.Add(sql);
                var result = new TdsPeer.Result { Names = new string[0], Types = new Type[0] };
                if (sql.Contains("FROM [dbo].[NETWORKS]"))
                {
                    result = new TdsPeer.Result { Names = new[] { "id", "name" }, Types = new[] { typeof(int), typeof(string) } };
                    result.Rows.Add(new object[] { 1, "Radio 1" });
                }
                else if (sql.Contains("INSERT [dbo].[BROADCASTS]"))
                {
                    result = new TdsPeer.Result { Names = new[] { "id", "stamp" }, Types = new[] { typeof(int), typeof(byte[]) } };
                    result.Rows.Add(new object[] { 5, new byte[8] });
                }
                else if (sql.Contains("UPDATE [dbo].[BROADCASTS]"))
                {
                    result = new TdsPeer.Result { Names = new[] { "stamp" }, Types = new[] { typeof(byte[]) } };
                    result.Rows.Add(new object[] { new byte[8] });
                }
                return result;
            }
            using (var db = new TdsPeer(Answer))
            using (var host = new PluginHost())
            {
                host.Start(new[] { "database BROADCASTBL \"Data Source=127.0.0.1," + db.Port + ";Initial Catalog=BROADCASTBL;User ID=t;Password=t;Pooling=false;Connect Timeout=5\"" });
                // As 072's broadcast manager sets up the editor's model manager.
                AppModel.Init(() => new BroadcastModelManager(BroadcastDbContextFactory.Build, new UniqueModelCache()));
                var editor = new Editor();

                editor.AddBroadcastCommand.Execute(null);
                var added = (Broadcast)editor.SelectedBroadcast;
                Assert.Equal(("New broadcast", 1), (added.Name, added.NetworkId));
                added.Name = " ";
                Assert.False(editor.Ok());
                Assert.DoesNotContain(batches, sql => sql.Contains("INSERT"));

                added.Name = "Morning show";
                Assert.True(editor.Ok());
                Assert.Contains(batches, sql => sql.Contains("INSERT [dbo].[BROADCASTS]") && sql.Contains("Morning show"));
                Assert.Equal((5, ModelStateEnum.Unchanged), (added.Id, added.ModelState));

                // A stored broadcast that is deleted stays listed and is saved with its deleted flag.
                editor.DeleteBroadcastCommand.Execute(null);
                Assert.Contains(added, editor.Broadcasts);
                Assert.True(editor.Ok());
                Assert.Contains(batches, sql => sql.Contains("UPDATE [dbo].[BROADCASTS]"));
                Assert.Equal((1, ModelStateEnum.Unchanged), (added.Deleted, added.ModelState));
            }
        }
    }
}

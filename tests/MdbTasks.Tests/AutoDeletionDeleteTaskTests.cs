using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Host;
using Xunit;

namespace MdbTasks.Tests
{
    public class AutoDeletionDeleteTaskTests
    {
        [Fact]
        public void DeleteTaskTakesTheSelectedTaskOutAndApplySavesTheOthers()
        {
            var dir = Path.Combine(Path.GetTempPath(), "autodel-" + Guid.NewGuid().ToString("N"));
            var samples = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "samples");
            Directory.CreateDirectory(dir);
            File.Copy(Path.Combine(samples, "mdb-tasks.cfg"), Path.Combine(dir, "mdb-tasks.cfg"));
            var serializer = new XmlSerializer(typeof(ContractCategoryDelete));
            using (var writer = File.Create(Path.Combine(dir, "mdb-tasks.autodeletion.xml")))
                serializer.Serialize(writer, new ContractCategoryDelete
                {
                    CategoryDeleteTasks = new List<ContractCategoryDeleteSettings>
                    {
                        new ContractCategoryDeleteSettings { Type = Solrovan.MediaType.eMusic, Category = "Rotation", SecondsToExpire = 3600, SecondsToDelete = 7200 },
                        new ContractCategoryDeleteSettings { Type = Solrovan.MediaType.eNews, Category = "Archive", SecondsToExpire = 3600, SecondsToDelete = 7200 },
                    }
                });
            try
            {
                using (var host = new PluginHost())
                using (var owner = new Form())
                {
                    host.Load(Path.Combine(dir, "mdb-tasks.cfg"));
                    Assert.Empty(host.Errors);
                    var host_page = host.Pages.Single(p => p.Id == "autodeletion");
                    var page = (Control)host_page.Page;
                    Assert.True(host_page.Page.CreateChildWnd(owner));
                    owner.Show();
                    host_page.Page.ObjectToGui(host_page.Object);

                    // The grid is sorted by category: Archive, Rotation.
                    var grid = FormScript.Find<DataGridView>(page, "categoryDeleteTasksGridView");
                    grid.CurrentCell = grid.Rows[1].Cells[1];
                    FormScript.Find<Button>(page, "deleteTask").PerformClick();

                    Assert.True(host_page.Apply());
                }
                using (var reader = File.OpenRead(Path.Combine(dir, "mdb-tasks.autodeletion.xml")))
                    Assert.Equal("Archive", ((ContractCategoryDelete)serializer.Deserialize(reader)).CategoryDeleteTasks.Single().Category);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}

using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Host;
using Xunit;

namespace MdbTasks.Tests
{
    public class AutoDeletionAddTaskTests
    {
        [Fact]
        public void AddTaskTakesTheCategoryPickedInTheHostsBrowserAndApplySavesIt()
        {
            var dir = Path.Combine(Path.GetTempPath(), "autodel-" + Guid.NewGuid().ToString("N"));
            var samples = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "samples");
            Directory.CreateDirectory(dir);
            foreach (var name in new[] { "mdb-tasks.cfg", "mdb-tasks.autodeletion.xml" })
                File.Copy(Path.Combine(samples, name), Path.Combine(dir, name));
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

                    string asked = null;
                    FormScript.Run(() => FormScript.Find<Button>(page, "addTask").PerformClick(), form =>
                    {
                        if (form.Text == "Categories")
                        {
                            var box = form.Controls.OfType<TextBox>().Single();
                            asked = box.Text;
                            box.Text = "eMusic Synadyn import";
                            form.AcceptButton.PerformClick();
                        }
                        else if (form is CategoryDeleteSettingsForm && asked != null)
                        {
                            FormScript.Find<Button>(form, "okButton").PerformClick();
                            return true;
                        }
                        return false;
                    });

                    Assert.Equal("", asked);
                    Assert.True(host_page.Apply());
                }
                ContractCategoryDelete saved;
                using (var reader = File.OpenRead(Path.Combine(dir, "mdb-tasks.autodeletion.xml")))
                    saved = (ContractCategoryDelete)new XmlSerializer(typeof(ContractCategoryDelete)).Deserialize(reader);
                Assert.Equal(new[] { "Rotation", "Synadyn import" }, saved.CategoryDeleteTasks.Select(t => t.Category).OrderBy(c => c));
                Assert.Equal(Solrovan.MediaType.eMusic, saved.CategoryDeleteTasks.Single(t => t.Category == "Synadyn import").Type);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Solrovan;
using Xunit;

namespace MdbTasks.Tests
{
    public class MediaTypeNameTests
    {
        [Fact]
        public void AutoDeletionGridShowsEachMediaTypeByItsProperName()
        {
            var types = new[] { MediaType.eUndefined, MediaType.eCommercials, MediaType.eJingles, MediaType.eMusic, MediaType.eProgram, MediaType.eNews };
            using (var owner = new Form())
            {
                var page = new CategoryDeleteTasksChildControl();
                Assert.True(page.CreateChildWnd(owner));
                owner.Show();
                page.ObjectToGui(new ContractCategoryDelete { CategoryDeleteTasks = types.Select(t => new ContractCategoryDeleteSettings { Type = t, Category = "C" + (int)t }).ToList() });
                var grid = FormScript.Find<DataGridView>(page, "categoryDeleteTasksGridView");

                Assert.Equal(new[] { "Undefined", "Commercials", "Jingles", "Music", "Program", "News" },
                    grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["MediaTypeColumn"].FormattedValue));
            }
        }
    }
}

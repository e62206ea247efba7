using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Host;
using Solrovan;
using Xunit;

namespace MdbTasks.Tests
{
    public class AutoDeletionPageTests
    {
        [Fact]
        public void EditRefusesACategoryThatHasATaskAndGivesTheEditedContractBack()
        {
            var pop = new ContractCategoryDeleteSettings { Type = MediaType.eMusic, Category = "Pop", SecondsToExpire = 86400, SecondsToDelete = 172800 };
            var rock = new ContractCategoryDeleteSettings { Type = MediaType.eMusic, Category = "Rock", SecondsToExpire = 3600, SecondsToDelete = 7200, ActionType = ContractCategoryDeleteSettings.ActionTypes.MoveToArchive };
            // In the host's browser the user first picks the other task's category, then cancels.
            using (new PluginHost())
            using (var owner = new Form())
            {
                var page = new CategoryDeleteTasksChildControl();
                Assert.True(page.CreateChildWnd(owner));
                owner.Show();
                page.ObjectToGui(new ContractCategoryDelete { CategoryDeleteTasks = new List<ContractCategoryDeleteSettings> { rock, pop } });
                var grid = FormScript.Find<DataGridView>(page, "categoryDeleteTasksGridView");
                grid.CurrentCell = grid.Rows[1].Cells[1];

                string message = null;
                int stage = 0;
                FormScript.Run(() => FormScript.Find<Button>(page, "editTask").PerformClick(), form =>
                {
                    if (form is CategoryDeleteSettingsForm && stage == 0)
                    {
                        stage = 1;
                        form.BeginInvoke((Action)(() => FormScript.Find<Button>(form, "button1").PerformClick()));
                    }
                    else if (form.Text == "Categories")
                    {
                        stage = 2;
                        form.Controls.OfType<TextBox>().Single().Text = "eMusic Pop";
                        (message == null ? form.AcceptButton : form.CancelButton).PerformClick();
                    }
                    else if (form is CategoryDeleteSettingsForm && stage == 2)
                    {
                        FormScript.Find<NumericUpDown>(form, "expireDays").Value = 3;
                        FormScript.Find<Button>(form, "okButton").PerformClick();
                        return true;
                    }
                    else if (!(form is CategoryDeleteSettingsForm) && form != owner)
                    {
                        message = form.Text;
                        form.Close();
                    }
                    return false;
                });

                Assert.Equal("Category selection error", message);
                var saved = new ContractCategoryDelete { CategoryDeleteTasks = new List<ContractCategoryDeleteSettings>() };
                Assert.True(page.GuiToObject(saved));
                Assert.Same(pop, saved.CategoryDeleteTasks[0]);
                var edited = saved.CategoryDeleteTasks[1];
                Assert.Equal("Rock", edited.Category);
                Assert.Equal(3UL * 86400 + 3600, edited.SecondsToExpire);
                Assert.Equal(ContractCategoryDeleteSettings.ActionTypes.MoveToArchive, edited.ActionType);
                Assert.Equal(3600UL, rock.SecondsToExpire);
            }
        }
    }
}

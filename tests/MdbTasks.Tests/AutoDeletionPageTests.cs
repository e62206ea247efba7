using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Solrovan;
using Solrovan.Sys;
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
            // The browser's first pick is the other task's category, then the user cancels it.
            var browser = new BrowserAnswers(Tuple.Create(MediaType.eMusic, "Pop"));
            SolrovanEnvironment.MdbEngineImpl = browser;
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
                    else if (form is CategoryDeleteSettingsForm && browser.Calls == 2)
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

        /// <summary>
        /// The host's category browser giving the picks a user makes, then a cancel.
        /// </summary>
        private class BrowserAnswers : IMdbEngine
        {
            private readonly Queue<Tuple<MediaType, string>> _picks;

            public BrowserAnswers(params Tuple<MediaType, string>[] picks)
            {
                _picks = new Queue<Tuple<MediaType, string>>(picks);
            }

            public int Calls { get; private set; }

            public bool BrowseForDbCategories(int gui_owner_hwnd, BrowseDbFlags flags, MediaType default_type, ref MediaType selected_type, string[] default_array, ref string[] dst_array)
            {
                Calls++;
                if (_picks.Count == 0)
                    return false;
                var pick = _picks.Dequeue();
                selected_type = pick.Item1;
                dst_array = new[] { pick.Item2 };
                return true;
            }

            public bool BrowseForDbCategories(int gui_owner_hwnd, MediaType default_type, ref MediaType selected_type, ref string[] dst_array) { throw new NotSupportedException(); }
            public bool TurnedOn => true;
            public bool IsConnected => false;
            public bool PlayDbItem(int gui_owner_hwnd, int db_id) { throw new NotSupportedException(); }
            public bool EditDbItem(int gui_owner_hwnd, int db_id) { throw new NotSupportedException(); }
            public bool BrowseForDbItems(int gui_owner_hwnd, MediaType type, out int[] dst_array) { throw new NotSupportedException(); }
            public string GetDbConnectionString(DB_STR_TYPE db_str_type) { throw new NotSupportedException(); }
            public IMediaElem CreateNewMediaElem() { throw new NotSupportedException(); }
            public bool EditMediaElemProp(int gui_owner_hwnd, IMediaElem elem) { throw new NotSupportedException(); }
            public IMediaElem CreateMediaElemFromFile(string file_name) { throw new NotSupportedException(); }
            public IMediaElem MdbGetById(uint id) { throw new NotSupportedException(); }
            public IMediaElem MdbInsert(IMediaElem source) { throw new NotSupportedException(); }
            public IMediaElem FindElemByDbId(uint db_id) { throw new NotSupportedException(); }
            public uint FindElemIdByIdNumber(string ib_number, uint? version, MediaType type) { throw new NotSupportedException(); }
            public List<uint> GetIdsByRequest(string req) { throw new NotSupportedException(); }
            public List<IMediaElem> GetMediaElemsByRequest(string req) { throw new NotSupportedException(); }
            public IList<DbAttributeInfo> GetAttributes() { throw new NotSupportedException(); }
            public IDataTreeTable GetDataTreeTable() { throw new NotSupportedException(); }
            public IEnumerable<MdbComponentInfo> GetMdbComponents() { throw new NotSupportedException(); }
            public void DoCategoryAutodelete() { throw new NotSupportedException(); }
        }
    }
}

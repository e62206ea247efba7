using System.Collections.Generic;
using System;
using System.Data;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using storm.controls;
using Wintellect.PowerCollections;
using Xunit;

namespace StormControls.Tests
{
    public class FilterTests
    {
        private static DataTable MakeTable()
        {
            var table = new DataTable();
            table.Columns.Add("name", typeof(string));
            table.Columns.Add("statusId", typeof(int));
            table.Rows.Add("a", 1);
            table.Rows.Add("b", 1);
            table.Rows.Add("b", 2);
            table.Rows.Add("c", 3);
            table.Rows.Add("b", 3);
            return table;
        }

        private static DataGridViewEx MakeGrid(BindingSource source)
        {
            var grid = new DataGridViewEx { AutoGenerateColumns = false };
            grid.Columns.Add(new DataGridViewTextBoxColumnEx { Name = "name", DataPropertyName = "name", FilterType = FilterType.Multiple });
            grid.DataSource = source;
            return grid;
        }

        [Fact]
        public void FilterSavedAsBytesFiltersTheSameRowsWhenRestored()
        {
            var source = new BindingSource(MakeTable(), null);
            DataGridViewEx grid = MakeGrid(source);
            grid.AddExternalFilter("name", "b");
            var status = new ExternalStatusFilter();
            status.AddExternalFilter("statusId", 1);
            status.AddExternalFilter("statusId", 3);
            grid.UpdateExternalFilters("ext_filter", status);
            Assert.Equal(2, source.Count);

            byte[] saved = grid.GetBinaryFromFilter();

            var restoredSource = new BindingSource(MakeTable(), null);
            DataGridViewEx restored = MakeGrid(restoredSource);
            restored.SetFilterFromBinary(saved);

            Assert.True(restored.FilterSet);
            Assert.Equal(2, restoredSource.Count);
            foreach (DataRowView row in restoredSource)
            {
                Assert.Equal("b", row["name"]);
                Assert.NotEqual(2, row["statusId"]);
            }
        }

        [Fact]
        public void FilterBytesHoldingATypeNoFilterUsesAreNotRead()
        {
            var stored = new MultiDictionary<string, object>(false);
            stored.Add("name", new Version(1, 0));
            var stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, stored);
            DataGridViewEx grid = MakeGrid(new BindingSource(MakeTable(), null));

            grid.SetFilterFromBinary(stream.ToArray());

            Assert.False(grid.FilterSet);
        }

        [Fact]
        public void UncheckingAValueInTheHeaderDropDownHidesItsRows()
        {
            var source = new BindingSource(MakeTable(), null);
            DataGridViewEx grid = MakeGrid(source);
            var header = (DataGridViewHeaderCellEx)grid.Columns["name"].HeaderCell;
            var values = new List<object> { "a", "b", "c" };
            var texts = new Dictionary<object, string> { { "a", "a" }, { "b", "b" }, { "c", "c" } };
            var popup = new CheckedPopupControl();
            popup.Update(grid, "name", values, texts, false, true);

            var list = (MultiSelectionList)popup.Control;
            foreach (TreeNode node in list.Tree.Nodes)
                if ("a".Equals(node.Tag))
                    node.Checked = false;
            Assert.False(list.AllNode.Checked);
            popup.Fill(grid, header);

            Assert.Equal(4, source.Count);
            foreach (DataRowView row in source)
                Assert.NotEqual("a", row["name"]);
        }
    }
}

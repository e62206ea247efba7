using System;
using System.Collections.Generic;
using System.Linq;
using BroadcastBL.Model;
using BroadcastBL.Model.Managers;
using BroadcastBL.Model.Models;
using BroadcastBL.Model.Models.Days;
using BroadcastBL.Model.Models.Positions;
using BroadcastBL.UI.ViewModels.Dialogs.Broadcasts;
using D23API.Base;
using D23API.Broadcasts.Models;
using Xunit;

namespace BroadcastBL.Tests
{
    public class EditorDialogTests
    {
        /// <summary>The broadcast grid of one network with one broadcast; saves are recorded.</summary>
        class Grid : IBroadcastModelManager
        {
            public readonly Broadcast News = new Broadcast(5) { Name = "News", NetworkId = 1 };
            public List<IBroadcast> SavedBroadcasts;

            public Dictionary<int, string> GetNetworks() => new Dictionary<int, string> { { 1, "Radio 1" } };
            public IEnumerable<IBroadcast> GetBroadcasts(int? network_id, bool include_deleted = false) => new IBroadcast[] { News };
            public IEnumerable<BroadcastTemplatePosition> GetTemplatePositions(int network_id) => new BroadcastTemplatePosition[0];
            public bool UpdateBroadcasts(ICollection<IBroadcast> broadcasts) { SavedBroadcasts = broadcasts.ToList(); return true; }
            public bool UpdateTemplatePositions(ICollection<BroadcastTemplatePosition> templates) => true;

            public IBroadcast GetBroadcast(int broadcast_id) => throw new NotSupportedException();
            public bool CheckBroadcastIsUsing(int broadcast_id) => throw new NotSupportedException();
            public bool UpdateReleasePositions(IEnumerable<BroadcastReleasePosition> releases) => throw new NotSupportedException();
            public IEnumerable<IBroadcastDay> GetBroadcastDays(int network_id, DateTime start_date, int day_count) => throw new NotSupportedException();
            public IBroadcastDay SignDay(BroadcastUnsignedDay unsigned_day) => throw new NotSupportedException();
            public IBroadcastDay UnsignDay(int network_id, DateTime date) => throw new NotSupportedException();
            public List<IBroadcastPosition> GetBroadcastPositions(int network_id, IBroadcast broadcast, DateTime start_date, int day_count) => throw new NotSupportedException();
            public void ClearCache() { }
            public event EventHandler DataChanged { add { } remove { } }
            public void FireDataChanged() { }
        }

        /// <summary>
        /// The editor's OK as WpfUtils runs it (check, then write back), without the window that
        /// it then closes (WPF does not run under Mono).
        /// </summary>
        class Editor : BroadcastExtendedEditorViewModel
        {
            public bool Ok() => CheckViewModel() && ViewModelToModel();
        }

        [Fact]
        public void OkIsRefusedForABlankNameAndSavesNewAndDeletedBroadcasts()
        {
            var grid = new Grid();
            grid.News.SetModelState(ModelStateEnum.Unchanged, true);
            AppModel.Init(() => grid);
            var editor = new Editor();
            Assert.Same(grid.News, editor.SelectedBroadcast);

            editor.AddBroadcastCommand.Execute(null);
            var added = (Broadcast)editor.SelectedBroadcast;
            Assert.Equal("New broadcast", added.Name);
            Assert.Equal(1, added.NetworkId);
            added.Name = " ";
            Assert.False(editor.Ok());
            Assert.Null(grid.SavedBroadcasts);

            added.Name = "Morning show";
            Assert.Equal(ModelStateEnum.Added, added.ModelState);
            editor.SelectedBroadcast = grid.News;
            editor.DeleteBroadcastCommand.Execute(null);
            Assert.Equal(ModelStateEnum.Deleted, grid.News.ModelState);
            Assert.Contains(grid.News, editor.Broadcasts);

            Assert.True(editor.Ok());
            Assert.Equal(new IBroadcast[] { grid.News, added }, grid.SavedBroadcasts);
        }
    }
}

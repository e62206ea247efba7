using System;
using System.Linq;
using System.Windows.Forms;
using MatrixTypes;
using RouterManualControl;
using RouterManualControl.Controls;
using RouterManualControl.CommonForms;
using Solrovan;
using Xunit;

namespace RouterControl.Tests
{
    /// <summary>
    /// The manual control window (019) as the host starts it beside the matrix (stand-in).
    /// </summary>
    public class ManualControlTests : IDisposable
    {
        private const string Manual = "[RouterManual] RouterManualControl.RouterManualControlPlugin, RouterManualControl";
        private readonly RouterFixture _router = new RouterFixture();

        public void Dispose()
        {
            _router.Dispose();
        }

        private static DataGridViewRow Row(DataGridView grid, string user_name)
        {
            return grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => (string)r.Cells[grid.Columns.Cast<DataGridViewColumn>().First(c => c.DataPropertyName == "UserName").Index].Value == user_name);
        }

        private static object Cell(DataGridView grid, string user_name, string property)
        {
            var row = Row(grid, user_name);
            return row == null ? null : row.Cells[grid.Columns.Cast<DataGridViewColumn>().First(c => c.DataPropertyName == property).Index].Value;
        }

        private RouterManualControlPlugin ShowManual(out DataGridViewEx inputs, out DataGridViewEx outputs)
        {
            _router.Start();
            var window = _router.Show<RouterManualControlPlugin>(Manual);
            var left = RouterFixture.Find<DataGridViewEx>(window, "MatrixGridViewLeft");
            var right = RouterFixture.Find<DataGridViewEx>(window, "MatrixGridViewRight");
            Assert.True(RouterFixture.PumpUntil(() => left.Rows.Count == 2 && right.Rows.Count == 3));
            inputs = left;
            outputs = right;
            return window;
        }

        [Fact]
        public void StagedConnectIsSentAsSetConnectAndTheMatrixReplyRoutesTheOutput()
        {
            DataGridViewEx inputs, outputs;
            var window = ShowManual(out inputs, out outputs);
            Assert.Equal("Mic 1", Cell(outputs, "PGM", "MatrixMix"));

            inputs.ClearSelection();
            Row(inputs, "Mic 2").Selected = true;
            outputs.ClearSelection();
            Row(outputs, "REC").Selected = true;
            RouterFixture.Click(window, "CommutateWithInputMenuItem");
            Assert.Equal("Mic 2", Cell(outputs, "REC", "CommunicatePin"));
            RouterFixture.Click(window, "CommutationButton");

            var mix = _router.Next("set_connect").Cast<IValueContainer>().Single(n => n.ContainerName == "mix_args");
            Assert.Equal("OUT2", mix.GetValue("OutputPinId"));
            Assert.Equal("IN2", mix.GetValue("InputPinId"));
            Assert.Equal((int)MixAction.Connect, mix.GetValue("Action"));
            Assert.True(RouterFixture.PumpUntil(() => (string)Cell(outputs, "REC", "MatrixMix") == "Mic 2"));
            Assert.Equal("", Cell(outputs, "REC", "CommunicatePin"));
            Assert.Equal("REC", Cell(inputs, "Mic 2", "OutputNameList"));
        }

        [Fact]
        public void PflOfAnInputIsSetOnThePrelistenOutputAndShownWhenTheMatrixReportsIt()
        {
            DataGridViewEx inputs, outputs;
            var window = ShowManual(out inputs, out outputs);

            inputs.ClearSelection();
            Row(inputs, "Mic 2").Selected = true;
            RouterFixture.Click(window, "SetPflLeftMenuItem");

            var pfl = _router.Next("set_pfl").Cast<IValueContainer>().Single(n => n.ContainerName == "pfl");
            Assert.Equal("PFL", pfl.GetValue("DstPinId"));
            Assert.Equal("IN2", pfl.GetValue("SrcPinId"));
            var mic2 = _router.Matrix1.FindPin("IN2", InputType.Input);
            Assert.True(RouterFixture.PumpUntil(() => PflHelper.IsActivePfl(_router.Matrix1, mic2)));
            Assert.False(PflHelper.IsActivePfl(_router.Matrix1, _router.Matrix1.FindPin("IN1", InputType.Input)));
        }

        [Fact]
        public void ActiveMatrixLayoutFiltersThePinsTheWindowShows()
        {
            _router.Start();
            var layout = new MatrixLayoutItem { Id = "L1", UserName = "Studio", Active = true, State = ItemState.Creating };
            layout.VisiblePins.Add(new VisibleMatrixPin { Id = "IN2", InputType = InputType.Input, Visible = true });
            layout.VisiblePins.Add(new VisibleMatrixPin { Id = "OUT1", InputType = InputType.Output, Visible = true });
            layout.VisiblePins.Add(new VisibleMatrixPin { Id = "OUT2", InputType = InputType.Output, Visible = false });
            using (var save = new AsyncRequestForm(_router.Matrix1.MatrixLayoutManager, AsyncEventType.SaveData, layout))
                Assert.Equal(DialogResult.OK, save.ShowDialog());
            Assert.Equal(@"matrix_layout\L1", _router.Next("set_value").Cast<IValueContainer>().Single().GetValue("Id"));

            var window = _router.Show<RouterManualControlPlugin>(Manual);
            var left = RouterFixture.Find<DataGridViewEx>(window, "MatrixGridViewLeft");
            var right = RouterFixture.Find<DataGridViewEx>(window, "MatrixGridViewRight");
            Assert.True(RouterFixture.PumpUntil(() => right.Rows.Count == 1 && left.Rows.Count == 1));
            Assert.NotNull(Row(right, "PGM"));
            Assert.NotNull(Row(left, "Mic 2"));
        }
    }
}

using System;
using System.Linq;
using System.Windows.Forms;
using MatrixTypes;
using RouterManualControl;
using RouterManualControl.Controls;
using RouterManualControl.Properties;
using Solrovan;
using Xunit;

namespace RouterControl.Tests
{
    /// <summary>
    /// Output protection in the manual control window (019) over the matrix (stand-in).
    /// </summary>
    public class ProtectedOutputTests : IDisposable
    {
        private readonly RouterFixture _router = new RouterFixture();

        public void Dispose()
        {
            _router.Dispose();
        }

        /// <summary>
        /// Runs the click while the user answers the question it asks with the button.
        /// </summary>
        private static void Answering(string question, string button, Action click)
        {
            object asked = null;
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
                    if (form == null || asked != null)
                        return;
                    asked = form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form);
                    form.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick();
                };
                timer.Start();
                click();
            }
            Assert.Equal(question, asked);
        }

        [Fact]
        public void ProtectedOutputIsSwitchedOnlyWhenTheUserSaysSo()
        {
            _router.Start();
            var window = _router.Show<RouterManualControlPlugin>("[RouterManual] RouterManualControl.RouterManualControlPlugin, RouterManualControl");
            var inputs = RouterFixture.Find<DataGridViewEx>(window, "MatrixGridViewLeft");
            var outputs = RouterFixture.Find<DataGridViewEx>(window, "MatrixGridViewRight");
            Assert.True(RouterFixture.PumpUntil(() => inputs.Rows.Count == 2 && outputs.Rows.Count == 3));
            DataGridViewRow Row(DataGridView grid, string name) => grid.Rows.Cast<DataGridViewRow>().Single(r => Equals(r.Cells[grid.Columns.Cast<DataGridViewColumn>().First(c => c.DataPropertyName == "UserName").Index].Value, name));

            outputs.ClearSelection();
            Row(outputs, "REC").Selected = true;
            Answering(string.Format(Resources.SetBlocking, "REC"), "OK", () => RouterFixture.Click(window, "SetPinProtectedRightMenuItem"));
            _router.Next("set_pin_state");
            // Once the matrix reports the protection, a right click on the row offers to lift it.
            Assert.True(RouterFixture.PumpUntil(() =>
            {
                var cell = outputs.GetRowDisplayRectangle(Row(outputs, "REC").Index, false);
                typeof(Control).GetMethod("OnMouseDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(outputs, new object[] { new MouseEventArgs(MouseButtons.Right, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0) });
                return RouterFixture.Item(window, "SetPinProtectedRightMenuItem").Text == Resources.Reset_PinProtected;
            }));

            inputs.ClearSelection();
            Row(inputs, "Mic 2").Selected = true;
            outputs.ClearSelection();
            Row(outputs, "REC").Selected = true;
            RouterFixture.Click(window, "CommutateWithInputMenuItem");
            var question = string.Format(Resources.BlockedPinExists, "\r\n\r\nREC\r\n\r\n");
            Answering(question, "Cancel", () => RouterFixture.Click(window, "CommutationButton"));
            Assert.Throws<TimeoutException>(() => _router.Next("set_connect"));

            Answering(question, "OK", () => RouterFixture.Click(window, "CommutationButton"));
            var mix = _router.Next("set_connect").Cast<IValueContainer>().Single(n => n.ContainerName == "mix_args");
            Assert.Equal("OUT2", mix.GetValue("OutputPinId"));
            Assert.True(RouterFixture.PumpUntil(() => _router.Matrix1.FindPin("OUT2", InputType.Output).MatrixMixId == "IN2"));
        }
    }
}

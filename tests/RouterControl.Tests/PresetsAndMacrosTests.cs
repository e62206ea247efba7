using System;
using System.Linq;
using System.Windows.Forms;
using MatrixTypes;
using RouterManualControl;
using RouterManualControl.CommonForms;
using RouterManualControl.CustomForms;
using RouterManualControl.Properties;
using Solrovan;
using Xunit;

namespace RouterControl.Tests
{
    /// <summary>
    /// Presets and macros kept in the matrix, through the managers and the request dialog the
    /// preset and macro windows use, and through those windows.
    /// </summary>
    public class PresetsAndMacrosTests : IDisposable
    {
        private const string Manual = "[RouterManual] RouterManualControl.RouterManualControlPlugin, RouterManualControl";
        private readonly RouterFixture _router = new RouterFixture();

        public void Dispose()
        {
            _router.Dispose();
        }

        private static DialogResult Request(AsyncRequestForm form)
        {
            using (form)
                return form.ShowDialog();
        }

        private PresetItem SavePreset(string id, string output, string input)
        {
            var preset = new PresetItem { Id = id, UserName = "Preset " + id, State = ItemState.Creating };
            preset.CommutationList.Add(new Commutation { OutputPin = new MatrixPin { Id = output }, InputPin = new MatrixPin { Id = input } });
            Assert.Equal(DialogResult.OK, Request(new AsyncRequestForm(_router.Matrix1.PresetManager, AsyncEventType.SaveData, preset)));
            return preset;
        }

        private bool Routed(string output, string input)
        {
            var pin = _router.Matrix1.FindPin(output, InputType.Output);
            return pin != null && pin.MatrixMixId == input;
        }

        [Fact]
        public void PresetIsSavedLoadedBackAndExecuted()
        {
            _router.Start();
            SavePreset("P1", "OUT2", "IN2");
            var create = _router.Next("create_preset").Cast<IValueContainer>().Single(n => n.ContainerName == "preset");
            Assert.Equal("Preset P1", create.GetValue("UserName"));

            Assert.Equal(DialogResult.OK, Request(new AsyncRequestForm(_router.Matrix1.PresetManager)));
            var loaded = (PresetItem)_router.Matrix1.PresetManager.Find("P1");
            var commutation = loaded.CommutationList.Single();
            Assert.Equal("OUT2", commutation.OutputPin.Id);
            Assert.Equal("IN2", commutation.InputPin.Id);
            Assert.Equal(MixAction.Connect, commutation.Action);

            _router.Matrix1.GetConfigRequest();
            _router.Matrix1.PresetManager.ExecuteItem(loaded);
            Assert.Equal("P1", _router.Next("exec_preset").Cast<IValueContainer>().Single().GetValue("Id"));
            Assert.True(RouterFixture.PumpUntil(() => Routed("OUT2", "IN2")));
        }

        [Fact]
        public void MacroIsSavedLoadedBackAndRunsItsPresets()
        {
            _router.Start();
            SavePreset("P1", "OUT2", "IN2");
            SavePreset("P2", "OUT1", "IN2");
            var macro = new MacrosItem { Id = "M1", UserName = "Both", State = ItemState.Creating };
            macro.Presets.Add(new PresetItem { Id = "P1" });
            macro.Presets.Add(new PresetItem { Id = "P2" });
            Assert.Equal(DialogResult.OK, Request(new AsyncRequestForm(_router.Matrix1.MacrosManager, AsyncEventType.SaveData, macro)));

            Assert.Equal(DialogResult.OK, Request(new AsyncRequestForm(_router.Matrix1.MacrosManager)));
            var loaded = (MacrosItem)_router.Matrix1.MacrosManager.Find("M1");
            Assert.Equal("Both", loaded.UserName);
            Assert.Equal(new[] { "P1", "P2" }, loaded.Presets.Select(p => p.Id));

            _router.Matrix1.GetConfigRequest();
            _router.Matrix1.MacrosManager.ExecuteItem(loaded);
            Assert.Equal("M1", _router.Next("exec_macro").Cast<IValueContainer>().Single().GetValue("Id"));
            Assert.True(RouterFixture.PumpUntil(() => Routed("OUT2", "IN2") && Routed("OUT1", "IN2")));
        }

        private static DataGridView Grid(Form form, string name)
        {
            return RouterFixture.Find<DataGridView>(form, name);
        }

        [Fact]
        public void PresetIsRenamedAndRemovedThroughItsWindow()
        {
            _router.Start();
            var window = _router.Show<RouterManualControlPlugin>(Manual);
            SavePreset("P1", "OUT2", "IN2");

            RouterFixture.Script(() => RouterFixture.Click(window, "PresetsMenuItem"),
                f =>
                {
                    if (!(f is PresetSettings) || Grid(f, "PresetGridView").Rows.Count != 1)
                        return false;
                    Grid(f, "PresetGridView").Rows[0].Selected = true;
                    return RouterFixture.Press(f, "EditPresetToolStripButton");
                },
                f =>
                {
                    if (!(f is PresetEdit))
                        return false;
                    RouterFixture.Find<TextBox>(f, "NameBox").Text = "Studio";
                    return RouterFixture.Press(f, "OKButton");
                },
                f =>
                {
                    if (!(f is PresetSettings) || (string)Grid(f, "PresetGridView").Rows[0].Cells["UserName"].Value != "Studio")
                        return false;
                    Grid(f, "PresetGridView").Rows[0].Selected = true;
                    return RouterFixture.Press(f, "RemovePresetToolStripButton");
                },
                f => RouterFixture.Answer(f, string.Format(Resources.RemovePresetQuest, "Studio"), "OK"),
                f => f is PresetSettings && Grid(f, "PresetGridView").Rows.Count == 0 && RouterFixture.Close(f));

            var updated = _router.Next("update_preset").Cast<IValueContainer>().Single(n => n.ContainerName == "preset");
            Assert.Equal("P1", updated.GetValue("Id"));
            Assert.Equal("Studio", updated.GetValue("UserName"));
            Assert.Equal("P1", _router.Next("remove_presets").Cast<IValueContainer>().Single().GetValue("Id"));
            Assert.Null(_router.Matrix1.PresetManager.Find("P1"));
        }

        [Fact]
        public void MacroIsRenamedAndRemovedThroughItsWindow()
        {
            _router.Start();
            var window = _router.Show<RouterManualControlPlugin>(Manual);
            SavePreset("P1", "OUT2", "IN2");
            var macro = new MacrosItem { Id = "M1", UserName = "Both", State = ItemState.Creating };
            macro.Presets.Add(new PresetItem { Id = "P1" });
            Assert.Equal(DialogResult.OK, Request(new AsyncRequestForm(_router.Matrix1.MacrosManager, AsyncEventType.SaveData, macro)));

            RouterFixture.Script(() => RouterFixture.Click(window, "MacrosMenuItem"),
                f =>
                {
                    if (!(f is MacrosSettings) || Grid(f, "MacrosGrid").Rows.Count != 1)
                        return false;
                    Grid(f, "MacrosGrid").Rows[0].Selected = true;
                    return RouterFixture.Press(f, "EditMacrosButton");
                },
                f =>
                {
                    if (!(f is MacrosEdit))
                        return false;
                    RouterFixture.Find<TextBox>(f, "MacrosNameEditBox").Text = "Evening";
                    return RouterFixture.Press(f, "ApplyBtn");
                },
                f =>
                {
                    if (!(f is MacrosSettings) || (string)Grid(f, "MacrosGrid").Rows[0].Cells[0].Value != "Evening")
                        return false;
                    Grid(f, "MacrosGrid").Rows[0].Selected = true;
                    return RouterFixture.Press(f, "RemoveMacrosButton");
                },
                f => RouterFixture.Answer(f, string.Format(Resources.DeleteMacroQuest, "Evening"), "OK"),
                f => f is MacrosSettings && Grid(f, "MacrosGrid").Rows.Count == 0 && RouterFixture.Close(f));

            var updated = _router.Next("update_macro").Cast<IValueContainer>().Single(n => n.ContainerName == "macro");
            Assert.Equal("M1", updated.GetValue("Id"));
            Assert.Equal("Evening", updated.GetValue("UserName"));
            Assert.Equal("M1", _router.Next("remove_macros").Cast<IValueContainer>().Single().GetValue("Id"));
            Assert.Null(_router.Matrix1.MacrosManager.Find("M1"));
        }
    }
}

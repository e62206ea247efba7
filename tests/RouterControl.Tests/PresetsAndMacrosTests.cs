using System;
using System.Linq;
using System.Windows.Forms;
using MatrixTypes;
using RouterManualControl;
using RouterManualControl.CommonForms;
using Solrovan;
using Xunit;

namespace RouterControl.Tests
{
    /// <summary>
    /// Presets and macros kept in the matrix, through the managers and the request dialog the
    /// preset and macro windows use.
    /// </summary>
    public class PresetsAndMacrosTests : IDisposable
    {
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
    }
}

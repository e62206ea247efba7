using System;
using System.Collections.Generic;
using System.Linq;
using D23API.Crud;
using SinusGenerator.Models;
using SinusGenerator.UI.Utils;
using SinusGenerator.UI.ViewModels.Dialogs;
using Xunit;

namespace Misc.Tests
{
    /// <summary>
    /// The sine generator and detector dialogs' view models (077) over controllers of the test's
    /// own; their WPF windows do not run under Mono.
    /// </summary>
    public class SinusGeneratorDialogsTests
    {
        private static readonly string[] Devices = { "Out 1", "Out 2" };

        [Fact]
        public void GeneratorBrowserListsByDeviceAndFrequency()
        {
            var controller = new Controller<SinusGeneratorConfig>(
                new SinusGeneratorConfig { Id = "1", Name = "A", Device = "Out 1", Frequency = 1000 },
                new SinusGeneratorConfig { Id = "2", Name = "B", Device = "Out 2", Frequency = 400 },
                new SinusGeneratorConfig { Id = "3", Name = "C", Device = "Out 1", Frequency = 50 });
            var browser = new SinusGeneratorBrowserViewModel(controller, Devices);

            Assert.Equal(new[] { "B", "C", "A" }, browser.Items.Select(i => i.Name));
            Assert.Equal("B", browser.SelectedItem.Name);
        }

        [Fact]
        public void DetectorEditorShowsWhatIsWrongWithTheDetector()
        {
            var controller = new Controller<SinusDetectorConfig>(
                new SinusDetectorConfig { Id = "d1", Name = "Air", Device = "Out 1", Frequency = 1000 });
            var browser = new SinusDetectorBrowserViewModel(controller, new States(), Devices);
            var item = new SinusDetectorConfig { Name = "New", Device = "Out 2", Frequency = 1000 };
            var editor = new SinusDetectorEditorViewModel(item, browser, EditorMode.New);

            Assert.False(editor.HasErrors);
            editor.Name = "Air";
            editor.Device = "Out 3";
            Assert.Equal(new[] { "This name is already in use" }, editor.GetErrors("Name").Cast<string>());
            Assert.Equal(new[] { "The device is not selected" }, editor.GetErrors("Device").Cast<string>());
            editor.Device = "Out 1";
            Assert.Empty(editor.GetErrors("Device").Cast<string>());
        }

        private class Controller<T> : IController<T>
        {
            private readonly T[] _items;

            public Controller(params T[] items)
            {
                _items = items;
            }

            public string Create(T item) => null;
            public T Read(string id) => default(T);
            public IEnumerable<T> Read() => _items;
            public void Update(T item) { }
            public void Delete(string id) { }
            public event EventHandler DataChanged;
        }

        private class States : IStateProvider<SinusDetectorState>
        {
            public SinusDetectorState GetState(string id) => new SinusDetectorState { Id = id, Count = 3 };
            public event StateChangedEventHandler<SinusDetectorState> StateChanged;
        }
    }
}

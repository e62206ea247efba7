using System.Collections.Generic;
using StateTree.StateTreeSpace;
using Xunit;

namespace KernelServices.Tests
{
    public class StateTreeTests
    {
        /// <summary>
        /// A subscriber of the test's own that writes down what it hears.
        /// </summary>
        private class Recorder : IStateTreeSubscriber
        {
            public readonly List<string> Heard = new List<string>();
            public void OnCreate(IStateTreeNode node) { Heard.Add("create " + node.ID); }
            public void OnRename(string old_name, IStateTreeNode node) { Heard.Add("rename " + old_name + " " + node.ID); }
            public void OnDelete(IStateTreeNode node) { Heard.Add("delete " + node.ID); }
            public void OnValueChanged(object old_value, IStateTreeNode node) { Heard.Add("value " + node.ID + " " + old_value + "->" + ((IStateTreeValue)node).Value); }
            public void OnObjectChanged(IStateTreeNode node) { Heard.Add("object " + node.ID); }
            public void Close() { }
        }

        [Fact]
        public void SubscriberOfTheRootHearsChangesBelowIt()
        {
            var root = new StateTreeSpace("root");
            var recorder = new Recorder();
            root.Attach(recorder);

            var level = root.CreateSpace("studio").CreateObject("player").CreateProperty("level", StateTreeVariableType.Int);
            level.Value = 5;
            level.Value = 7;
            root.PauseNotification();
            level.Value = 9;

            Assert.Equal(new[] { "create studio", "create player", "create level", "value level ->5", "value level 5->7" }, recorder.Heard);
            Assert.Same(level, root.Find("studio/player/level", StateTreeNodeType.NodeValue));
        }

        [Fact]
        public void LogTakesTwoRowsFromOneDictionaryAndLeavesItAsItWas()
        {
            var log = new StateTreeSpace("root").CreateLog("events");
            log.AddColumn("text", StateTreeVariableType.String);
            var recorder = new Recorder();
            log.Attach(recorder);
            var values = new Dictionary<string, object> { { "text", "started" } };

            Assert.True(log.SetValue("1", values));
            Assert.True(log.SetValue("2", values));

            Assert.Equal(new[] { "object events", "object events" }, recorder.Heard);
            Assert.Equal(new[] { "text" }, values.Keys);
        }
    }
}

using System;
using System.Linq;
using Host;
using MatrixConfigurator.Model;
using MatrixConfigurator.Properties;
using MatrixConfigurator.ViewModel;
using Solrovan.Practices.Prism.Extender.View;
using Xunit;

namespace Matrix.Tests
{
    /// <summary>
    /// 001: the configurator's view model as Configurator.DoModalEdit makes it, with a view of the
    /// test's own (the WPF window does not run under Mono).
    /// </summary>
    public class MatrixConfiguratorTests
    {
        class FakeView : IDialogWindow
        {
            public object DataContext { get; set; }
            public event EventHandler Closed;
            public void Show() { }
            public void ShowDialog(object owner) { }
            public void Close() { Closed?.Invoke(this, EventArgs.Empty); }
        }

        private static ValueNode AxiaConfig()
        {
            var root = new ValueNode("input");
            var unit = root.CreateNode(@"MatrixConfig\Devices\MatrixUnit", "");
            unit.SetValue("DeviceTypeTag", "Axia");
            var node = unit.CreateNode(@"DeviceConfig\Node", "");
            node.SetValue("Id", "node1");
            node.SetValue("Ip", "127.0.0.1");
            var pin = node.CreateNode("Pin", "");
            pin.SetValue("Num", 3);
            pin.SetValue("Type", "in");
            pin.SetValue("DetectThreshold", -40.0);
            var input = unit.CreateNode(@"Inputs\Pin", "");
            input.SetValue("Name", "Studio 1");
            input.SetValue("DeviceId", "in_node1_03");
            input.SetValue("MatrixId", "mx_in_in_node1_03");
            var output = unit.CreateNode(@"Outputs\Pin", "");
            output.SetValue("Name", "Air");
            output.SetValue("DeviceId", "out_node1_01");
            output.SetValue("MatrixId", "mx_out_out_node1_01");
            output.SetValue("Cue", true);
            var line = root.CreateNode(@"MatrixConfig\VirtualLines\Line", "");
            line.SetValue("MatrixId", "L1");
            line.SetValue("Name", "Line 1");
            var group = root.CreateNode(@"MatrixConfig\Automation\Group", "");
            group.SetValue("MatrixId", "G1");
            group.SetValue("Name", "Group 1");
            group.CreateNode(@"UnitedInputs\Source", "").SetValue("MatrixId", "mx_in_in_node1_03");
            return root;
        }

        private static string Describe(MatrixConfigViewModel vm)
        {
            return string.Join("|", vm.AxiaNodes.Select(n => $"{n.Id} {n.Ip} " + string.Join(",", n.Pins.Select(p => $"{p.DeviceId} {p.DetectTreshold}"))))
                + " / " + string.Join("|", vm.InputMatrixPins.Select(p => $"{p.Name} {p.DeviceId} {p.MatrixId}"))
                + " / " + string.Join("|", vm.OutMatrixPins.Select(p => $"{p.Name} {p.DeviceId} {p.MatrixId} {p.Cue}"))
                + " / " + string.Join("|", vm.VirtualLines.Select(l => $"{l.GetType().Name} {l.MatrixId} {l.Name} "
                    + string.Join(",", (l as VirtualInputGroup)?.Inputs.Select(i => i.MatrixId) ?? new string[0])));
        }

        [Fact]
        public void OkSavesTheConfigTreeItLoaded()
        {
            var output = new ValueNode("output");
            var vm = new MatrixConfigViewModel(new FakeView(), AxiaConfig(), output, new ValueNode("conf"), MatrixTypes.MatrixTypes.Axia);
            Assert.Equal("node1 127.0.0.1 in_node1_03 -40 / Studio 1 in_node1_03 mx_in_in_node1_03|Line 1 L1.In L1.In|Group 1 G1 G1 / "
                + "Air out_node1_01 mx_out_out_node1_01 True|Line 1 L1.Out L1.Out False|Group 1 G1.Group G1.Group False / "
                + "VirtualLine L1 Line 1 |VirtualInputGroup G1 Group 1 mx_in_in_node1_03", Describe(vm));

            // OK saves, then closing stores the window position on a WPF Window, which Mono lacks:
            // that, and nothing else, may fail.
            Assert.Contains("PresentationFramework", Assert.Throws<System.IO.FileNotFoundException>(() => vm.OkCommand.Execute()).Message);

            var again = new MatrixConfigViewModel(new FakeView(), output, new ValueNode("output2"), new ValueNode("conf"), MatrixTypes.MatrixTypes.Axia);
            Assert.Equal(Describe(vm), Describe(again));
        }

        [Fact]
        public void SynapseServerAddressMustBeAnIp()
        {
            var vm = new MatrixConfigViewModel(new FakeView(), new ValueNode("input"), new ValueNode("output"), new ValueNode("conf"), MatrixTypes.MatrixTypes.Synapse);
            Assert.True(vm.OkCommand.CanExecute());

            vm.ServerIpAddrA1 = "127.0.0.256";
            Assert.Equal(Resources.InvalidIP, vm["ServerIpAddrA1"]);
            Assert.Equal("127.0.0.1", vm.SynapseNode.ServerIpAddrA1);
            Assert.False(vm.OkCommand.CanExecute());

            vm.ServerIpAddrA1 = "127.0.0.5:15352";
            Assert.Null(vm["ServerIpAddrA1"]);
            Assert.True(vm.OkCommand.CanExecute());
        }

        [Fact]
        public void SynapseNodeStoredWithoutPortsHasThePortsOfANewOne()
        {
            var input = new ValueNode("input");
            var unit = input.CreateNode(@"MatrixConfig\Devices\MatrixUnit", "");
            unit.SetValue("DeviceTypeTag", "Synapse");
            unit.CreateNode(@"DeviceConfig\Node", "").SetValue("Id", "syn");
            var loaded = new MatrixConfigViewModel(new FakeView(), input, new ValueNode("output"), new ValueNode("conf"), MatrixTypes.MatrixTypes.Synapse).SynapseNode;
            var created = new MatrixConfigViewModel(new FakeView(), new ValueNode("input"), new ValueNode("output"), new ValueNode("conf"), MatrixTypes.MatrixTypes.Synapse).SynapseNode;

            Assert.Equal("syn", loaded.Id);
            Assert.Equal(new[] { created.JsonTcpPortA, created.JsonTcpPortB, created.RestPortA, created.RestPortB },
                new[] { loaded.JsonTcpPortA, loaded.JsonTcpPortB, loaded.RestPortA, loaded.RestPortB });
        }

        [Fact]
        public void NodeDialogRefusesAnIpAnotherNodeHas()
        {
            var nodes = new[] { new AxiaNode { Id = "node1", Ip = "127.0.0.1" } };
            var vm = new AxiaNodeViewModel(new FakeView(), nodes, new ValueNode("conf"));

            vm.Ip = "127.0.0.1";
            Assert.NotNull(vm["Ip"]);
            Assert.Null(vm.AxiaNode.Ip);

            vm.Ip = "127.0.0.2";
            vm.Id = "node2";
            Assert.Null(vm["Ip"]);
            Assert.True(vm.OkCommand.CanExecute());
            Assert.Equal("127.0.0.2", vm.AxiaNode.Ip);
        }

        /// <summary>
        /// Editing a node works on a clone, as the edit command does: the node keeps its own pins
        /// until OK, and then takes every edited value.
        /// </summary>
        [Fact]
        public void NodeEditedOnACloneTakesItsValuesOnOk()
        {
            var config = new MatrixConfigViewModel(new FakeView(), AxiaConfig(), new ValueNode("output"), new ValueNode("conf"), MatrixTypes.MatrixTypes.Axia);
            var node = config.AxiaNodes.Single();
            var pin = node.Pins.Single();
            var vm = new AxiaNodeViewModel(new FakeView(), (AxiaNode)node.Clone(), config.AxiaNodes, new ValueNode("conf")) { IsEdit = true };
            Assert.Same(pin, node.Pins.Single());

            vm.AxiaNode.UseBeginEnd = !node.UseBeginEnd;
            vm.AxiaNode.Pins.Single().DetectTreshold = -30;
            node.SetValues(vm.AxiaNode);
            Assert.Equal(vm.AxiaNode.UseBeginEnd, node.UseBeginEnd);
            Assert.Equal(-30, pin.DetectTreshold);
        }

        [Fact]
        public void DevicePinDialogRefusesANumberOutOfRangeOrTaken()
        {
            var node = new AxiaNode { Id = "node1", Ip = "127.0.0.1" };
            node.AddPin(new DevicePin(node) { Type = InputType.Input, Number = 3 });
            var vm = new DevicePinViewModel(new FakeView(), new DevicePin(node) { Type = InputType.Input }, new ValueNode("conf"));

            vm.Number = 25;
            Assert.NotNull(vm["Number"]);
            vm.Number = 3;
            Assert.NotNull(vm["Number"]);
            vm.Number = 4;
            Assert.Null(vm["Number"]);
            Assert.Equal("in_node1_04", vm.DeviceId);
        }

        [Fact]
        public void InputGroupDialogTakesThePinsMovedIntoIt()
        {
            var config = new MatrixConfigViewModel(new FakeView(), AxiaConfig(), new ValueNode("output"), new ValueNode("conf"), MatrixTypes.MatrixTypes.Axia);
            var group = new VirtualInputGroup(config.InputMatrixPins);
            var vm = new VirtualInputGroupViewModel(new FakeView(), group, config.VirtualLines, new ValueNode("conf"));
            vm.MatrixId = "G2";
            vm.Name = "Group 2";

            vm.SelectedSourceItem = vm.SourcePinsCollection.Single(p => p.MatrixId == "mx_in_in_node1_03");
            vm.MoveFromToTargetCommand.Execute(true);
            Assert.True(vm.OkCommand.CanExecute());
            // OK hands the pins to the group, then closing needs a WPF Window (not under Mono).
            Assert.Contains("PresentationFramework", Assert.Throws<System.IO.FileNotFoundException>(() => vm.OkCommand.Execute()).Message);

            Assert.Equal(new[] { "mx_in_in_node1_03" }, group.Inputs.Select(p => p.MatrixId));
            Assert.Equal("G2", group.MatrixId);
        }
    }
}

using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using Host;
using Solrovan.Practices.Prism.Extender.View;
using Solrovan.Serialization;
using ValueRemoteSource.Client.Model;
using ValueRemoteSource.Client.ViewModel;
using Xunit;

namespace ValueTools.Tests
{
    /// <summary>
    /// 081: the ValueRemoteSource settings dialog's view models against the service (016) as the
    /// host starts it, with views of the test's own (their WPF windows do not run under Mono).
    /// </summary>
    public class RemoteSourceConfigurationTests : IDisposable
    {
        private readonly PluginHost _host = new PluginHost();

        public void Dispose()
        {
            _host.Shutdown();
        }

        private class View : IDialogWindow
        {
            public event EventHandler Closed;
            public object DataContext { get; set; }
            public void Close() => Closed?.Invoke(this, EventArgs.Empty);
            public void Show() { }
            public void ShowDialog(object owner) { }
        }

        [Fact]
        public void DialogShowsTheServicesSourcesAndApplySendsTheVariableRemovedFromOne()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            _host.Settings.CreateNode("Global\\ValueRemoteSource", "").SetValue("Port", (long)port);
            // A source the service keeps from an earlier apply.
            var weather = new DataSourcePropertyTreeNode("Forecast", null, "/nowhere/weather.xml") { FrequencyRequest = 600, Module = "ValueServer", State = NodeState.NotChanged };
            var stored = new PropertyTreeNodeContract(weather);
            foreach (var name in new[] { "TEMP", "WIND" })
                stored.Childrens.Add(new PropertyTreeNodeContract(new VariablePropertyTreeNode(name, weather)));
            new VCSerializer().Serialize(new[] { stored }, _host.Settings.CreateNode("Plugins\\KernelPlugins.VRCServicePlugin", ""));
            _host.Start(new[] { "load ValueRemoteSourceClient", "load ValueRemoteSourceService" });
            Assert.Empty(_host.Errors);

            var dialog = new ConfigurationViewModel(new View(), port, new ValueNode("conf"));
            // The service keeps its sources in a static list, so another test's source may stand beside it.
            var source = dialog.RootNode.Children.Cast<SharpTreeNodeAdapter>().Single(n => n.Node.Name == "Forecast");
            var variables = source.Children.Cast<SharpTreeNodeAdapter>().ToList();
            Assert.Equal(new[] { "TEMP", "WIND" }, variables.Select(v => v.Node.Name));
            Assert.False(dialog.ApplyCommand.CanExecute());
            dialog.SelectedItem = variables[1];
            dialog.RemoveCommand.Execute();
            Assert.True(variables[1].IsHidden);
            Assert.True(dialog.ApplyCommand.CanExecute());
            dialog.ApplyCommand.Execute();
            Assert.False(dialog.ApplyCommand.CanExecute());

            var factory = new ChannelFactory<IValueRemoteSourceContract>(new NetTcpBinding(), new EndpointAddress($"net.tcp://127.0.0.1:{port}/"));
            Assert.Equal("TEMP", factory.CreateChannel().GetNodes().Single(n => n.Current.Name == "Forecast").Childrens.Single().Current.Name);
            factory.Close();

            // The service keeps its sources in the host's settings when it shuts down.
            _host.Shutdown();
            var saved = new VCSerializer().Deserialize<PropertyTreeNodeContract[]>(_host.Settings.FindNode("Plugins\\KernelPlugins.VRCServicePlugin"));
            Assert.Equal("TEMP", saved.Single(n => n.Current.Name == "Forecast").Childrens.Single().Current.Name);
        }

        [Fact]
        public void ChangesTheServiceDidNotGetStayToBeAppliedAgain()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            _host.Settings.CreateNode("Global\\ValueRemoteSource", "").SetValue("Port", (long)port);
            var rain = new DataSourcePropertyTreeNode("Rain", null, "/nowhere/rain.xml") { FrequencyRequest = 600, Module = "ValueServer", State = NodeState.NotChanged };
            var stored = new PropertyTreeNodeContract(rain);
            stored.Childrens.Add(new PropertyTreeNodeContract(new VariablePropertyTreeNode("MM", rain)));
            new VCSerializer().Serialize(new[] { stored }, _host.Settings.CreateNode("Plugins\\KernelPlugins.VRCServicePlugin", ""));
            _host.Start(new[] { "load ValueRemoteSourceClient", "load ValueRemoteSourceService" });
            Assert.Empty(_host.Errors);

            var dialog = new ConfigurationViewModel(new View(), port, new ValueNode("conf"));
            var variable = dialog.RootNode.Children.Cast<SharpTreeNodeAdapter>().Single(n => n.Node.Name == "Rain").Children.Cast<SharpTreeNodeAdapter>().Single();
            // The service is gone when the user removes the variable and applies: its port
            // takes the connection and drops it.
            _host.Shutdown();
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            listener.BeginAcceptTcpClient(ar => listener.EndAcceptTcpClient(ar).Close(), null);
            dialog.SelectedItem = variable;
            dialog.RemoveCommand.Execute();
            dialog.ApplyCommand.Execute();
            listener.Stop();
            Assert.True(dialog.ApplyCommand.CanExecute());
            Assert.Equal(NodeState.Deleted, variable.Node.State);
        }

        [Fact]
        public void NodeDialogsTakeOnlyAUniqueVariableNameAndASelectorOfTheirSourcesKind()
        {
            var conf = new ValueNode("conf");
            var variable = new VariablePropertyTreeNode(null);
            var view = new View();
            var naming = new VariablePropertyDialog(view, variable, new[] { "TEMP" }, conf) { Name = "temp" };
            // 046's view model base: the view's DataContext, and the first error of a property.
            Assert.Same(naming, view.DataContext);
            Assert.Equal("Variable with current name is allready register", naming["Name"]);
            Assert.False(naming.OkCommand.CanExecute());
            Assert.Equal("Variable", variable.Name);
            naming.Name = "";
            Assert.Equal("The field is required", naming["Name"]);
            naming.Name = "WIND";
            Assert.Null(naming["Name"]);
            Assert.True(naming.OkCommand.CanExecute());
            Assert.Equal("WIND", variable.Name);

            var text = new SelectorPropertyDialog(new View(), new SelectorPropertyTreeNode(null), DocumentTypeEnum.PlainText, null, conf);
            Assert.Equal((SelectorTypeEnum.RegExp, false), (text.SelectedSelectorType, text.SelectorTypesIsEnabled));
            text.Name = "speed";
            text.Value = @"(\d+";
            Assert.False(text.OkCommand.CanExecute());
            text.Value = @"(\d+) km/h";
            Assert.True(text.OkCommand.CanExecute());
            Assert.Equal(@"(\d+) km/h", text.TreeNode.Value);

            var xml = new SelectorPropertyDialog(new View(), new SelectorPropertyTreeNode(null), DocumentTypeEnum.XML, null, conf);
            Assert.Equal((SelectorTypeEnum.XPath, true), (xml.SelectedSelectorType, xml.SelectorTypesIsEnabled));
            xml.Name = "temp";
            xml.Value = "/weather/[";
            Assert.False(xml.OkCommand.CanExecute());
            xml.Value = "/weather/city/temp";
            Assert.True(xml.OkCommand.CanExecute());
            var underXPath = new SelectorPropertyDialog(new View(), new SelectorPropertyTreeNode(null), DocumentTypeEnum.XML, SelectorTypeEnum.XPath, conf);
            Assert.Equal((SelectorTypeEnum.RegExp, false), (underXPath.SelectedSelectorType, underXPath.SelectorTypesIsEnabled));
        }
    }
}

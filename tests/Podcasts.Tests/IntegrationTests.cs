using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using D23API.Fields;
using IntegrationContracts;
using MediaIntegration.BL.Models;
using MediaIntegration.BL.Models.Configs;
using MediaIntegration.BL.Models.Enums;
using MediaIntegration.ViewModels.ApiUsers;
using Xunit;

namespace Podcasts.Tests
{
    /// <summary>
    /// The schedule integration client against a service of the test's own, and the media
    /// integration API user config.
    /// </summary>
    public class IntegrationTests
    {
        [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
        private class Schedules : ID2ScheduleIntegration
        {
            public int ValueCalls;
            public List<string> Added = new List<string>();

            public List<int> GetIntegratedSchedules() => new List<int> { 7 };
            public List<byte[]> GetD2Schedule(int d2_schedule_id, DateTime from, DateTime to) => new List<byte[]>();

            public List<FieldDescription> GetAvailableFields(int d2_schedule_id, FieldPurposes purpose) => new List<FieldDescription>
            {
                new FieldDescription { UID = "brand", Title = "Brand", Type = "string", Options = FieldOptions.DatasourceConstrained },
                new FieldDescription { UID = "note", Title = "Note", Type = "string" }
            };

            public List<object> GetAvailableValues(int d2_schedule_id, FieldDescription field)
            {
                ValueCalls++;
                return new List<object> { "Acme", "Globex" };
            }

            public byte[] GetVariants(int d2_schedule_id, string pos_id, DateTime time, int max_result, List<FieldOperation> filter) => new byte[0];
            public void UpdateSchItem(int d2_schedule_id, string pos_id, string id_number, int partition) { }

            public string AddSchItem(int d2_schedule_id, string pos_id, bool before_or_after, string id_number, int partition)
            {
                Added.Add($"{d2_schedule_id}:{pos_id}:{before_or_after}:{id_number}");
                return "pos-2";
            }

            public void DelSchItem(int d2_schedule_id, string pos_id) { }
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void ClientReadsFieldsAndCachesTheValuesOfServiceFieldsAndInsertsAPosition()
        {
            int port = FreePort();
            var service = new Schedules();
            var host = new ServiceHost(service);
            host.AddServiceEndpoint(typeof(ID2ScheduleIntegration), new NetTcpBinding(SecurityMode.None),
                $"net.tcp://127.0.0.1:{port}/D3Services/IntegrationService");
            host.Open();
            try
            {
                var client = new D2ScheduleIntegrationClient("127.0.0.1", port);
                Assert.Equal(new[] { 7 }, client.GetIntegratedSchedules());

                var fields = client.GetAvailableFields(7, FieldPurposes.VariantItem);
                var brand = fields.Single(f => f.UID == "brand");
                Assert.Null(fields.Single(f => f.UID == "note").ValuesEnumerator);
                Assert.Equal(new object[] { "Acme", "Globex" }, brand.ValuesEnumerator(null));
                Assert.Equal(new object[] { "Acme", "Globex" }, brand.ValuesEnumerator(null));
                Assert.Equal(1, service.ValueCalls);

                Assert.Equal("pos-2", client.AddSchItem(7, "pos-1", true, "AD-100", 0));
                Assert.Equal(new[] { "7:pos-1:True:AD-100" }, service.Added);
                client.Close();
            }
            finally
            {
                host.Close();
            }
        }

        [Fact]
        public void ApiUserConfigKeepsLimitsAndPermissionsThroughItsJson()
        {
            var config = ApiUserConfigViewModel.DefaultConfig;
            config.AllowedBlocks = AllowedBlocks.OnlyLinked;
            config.ApiConfig.DaysLimit = 30;
            config.ApiConfig.Permissions.ModifyMediaPlanPermissionsRow.Permissions.Single(p => p.Status == MediaPlanStatus.OnAir).IsChecked = false;
            config.ApiConfig.Permissions.ChangeMediaPlanStatusPermissionsGrid.PermissionColumns.Single(c => c.Status == MediaPlanStatus.Approved)
                .Permissions.Single(p => p.Status == MediaPlanStatus.Closed).IsChecked = false;

            var json = ApiUserConfigHelper.Serialize(config.Map());
            var stored = ApiUserConfigHelper.Deserialize(json);
            Assert.Equal(MediaPlanPermission.New | MediaPlanPermission.Agreed | MediaPlanPermission.Reserved | MediaPlanPermission.Approved
                         | MediaPlanPermission.Blocked | MediaPlanPermission.Closed, stored.ApiConfig.Permissions.ModifyMediaPlan);

            var read = stored.Map();
            Assert.Equal(AllowedBlocks.OnlyLinked, read.AllowedBlocks);
            Assert.Equal(30, read.ApiConfig.DaysLimit);
            Assert.False(read.ApiConfig.Permissions.ChangeMediaPlanStatusPermissionsGrid.PermissionColumns.Single(c => c.Status == MediaPlanStatus.Approved)
                .Permissions.Single(p => p.Status == MediaPlanStatus.Closed).IsChecked);
            Assert.False(read.HasErrors);

            read.ApiConfig.DaysLimit = 400;
            Assert.True(read.HasErrors);
        }
    }
}

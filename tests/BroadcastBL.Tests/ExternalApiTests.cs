using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using BroadcastBL.ExternalApi.FastManagers;
using BroadcastBL.ExternalApi.FastManagers.BroadcastReleases;
using BroadcastBL.ExternalApi.Utils;
using D23API.Broadcasts.Managers;
using D23API.Broadcasts.Managers.BroadcastReleases;
using Host;
using MdbTasks.Tests;
using Xunit;

namespace BroadcastBL.Tests
{
    public class ExternalApiTests
    {
        /// <summary>
        /// The BROADCASTS table of the host's broadcast database (a TDS server of the test's own):
        /// its highest row stamp and the rows that a query's filter takes.
        /// </summary>
        private class Broadcasts
        {
            public byte Stamp = 9;
            public readonly List<object[]> Rows = new List<object[]>();

            public TdsPeer.Result Answer(string sql)
            {
                if (sql.Contains("MAX(stamp)"))
                {
                    var max = new TdsPeer.Result { Names = new[] { "stamp" }, Types = new[] { typeof(byte[]) } };
                    max.Rows.Add(new object[] { new byte[] { 0, 0, 0, 0, 0, 0, 0, Stamp } });
                    return max;
                }
                var result = new TdsPeer.Result
                {
                    // duration (a time) is left NULL in every row
                    Names = new[] { "id", "network_id", "deleted", "name", "description", "color_rgb", "duration" },
                    Types = new[] { typeof(int), typeof(int), typeof(int), typeof(string), typeof(string), typeof(int), typeof(string) },
                };
                foreach (var row in Rows)
                    if (sql.Contains("deleted = 0") ? (int)row[2] == 0 : sql.Contains("stamp > " + (Stamp - 1)))
                        result.Rows.Add(row);
                return result;
            }
        }

        [Fact]
        public void HostServesTheBroadcastManagerWhichCachesTheBroadcastsOfTheHostsBroadcastDatabase()
        {
            var table = new Broadcasts();
            table.Rows.Add(new object[] { 1, 10, 0, "Morning show", "News and music", 0xFF8000, null });
            table.Rows.Add(new object[] { 2, 10, 0, "Drive time", null, null, null });
            table.Rows.Add(new object[] { 3, 10, 1, "Old show", null, null, null });
            using (var db = new TdsPeer(table.Answer))
            using (var host = new PluginHost())
            {
                host.Start(new[]
                {
                    "database BROADCASTBL \"Data Source=127.0.0.1," + db.Port + ";Initial Catalog=BROADCASTBL;User ID=t;Password=t;Pooling=false;Connect Timeout=5\"",
                    "load BroadcastBLExternalApi",
                });
                Assert.Empty(host.Errors);
                var manager = host.CompositeImport(typeof(IBroadcastDataManager));
                Assert.IsType<BroadcastDataManagerProxy>(manager);
                using (var tracker = (IBroadcastReleaseTracker)host.CompositeImport(typeof(IBroadcastReleaseTracker)))
                    Assert.IsType<BroadcastReleaseTracker>(tracker);
                var broadcasts = (IBroadcastDataManager)manager;

                Assert.True(broadcasts.RefreshBroadcastCache());
                var morning = broadcasts.GetBroadcastCached(1);
                Assert.Equal(("Morning show", 10, 0xFF8000), (morning.Name, morning.NetworkId, morning.Color));
                Assert.Equal("Drive time", broadcasts.GetBroadcastCached(2).Name);
                Assert.Null(broadcasts.GetBroadcastCached(3));

                // Broadcast 2 is deleted: its row gets a newer stamp, which the next refresh reads.
                table.Rows[1] = new object[] { 2, 10, 1, "Drive time", null, null, null };
                table.Stamp = 10;
                Assert.True(broadcasts.RefreshBroadcastCache());
                Assert.Null(broadcasts.GetBroadcastCached(2));
                Assert.Equal("Morning show", broadcasts.GetBroadcastCached(1).Name);
            }
        }

        [Fact]
        public void ChangeThatAFailedReadMissedIsTakenByTheNextRefresh()
        {
            var table = new Broadcasts();
            table.Rows.Add(new object[] { 1, 10, 0, "Morning show", null, null, null });
            table.Rows.Add(new object[] { 2, 10, 0, "Drive time", null, null, null });
            bool dropRead = false;
            using (var db = new TdsPeer(sql => dropRead && sql.Contains("stamp >") ? throw new IOException("connection dropped") : table.Answer(sql)))
            {
                var cache = new BroadcastCachedDataProvider("Data Source=127.0.0.1," + db.Port + ";Initial Catalog=BROADCASTBL;User ID=t;Password=t;Pooling=false;Connect Timeout=5");
                cache.RefreshBroadcastCacheSync();
                Assert.Equal("Drive time", cache.GetBroadcastCached(2).Name);

                // Broadcast 2 is deleted, but the server drops the read of the changed rows once.
                table.Rows[1] = new object[] { 2, 10, 1, "Drive time", null, null, null };
                table.Stamp = 10;
                dropRead = true;
                cache.RefreshBroadcastCacheSync();
                dropRead = false;
                cache.RefreshBroadcastCacheSync();

                Assert.Null(cache.GetBroadcastCached(2));
                Assert.Equal("Morning show", cache.GetBroadcastCached(1).Name);
            }
        }

        [Fact]
        public void BroadcastsThatTheFirstReadCouldNotConnectForAreTakenByTheNextRefresh()
        {
            var table = new Broadcasts();
            table.Rows.Add(new object[] { 1, 10, 0, "Morning show", null, null, null });
            // The server is reached through a gate of the test's own, which shuts once the first
            // stamp is read, so the read of all rows that follows cannot connect.
            bool shut = false, stampRead = false;
            var gate = new TcpListener(IPAddress.Loopback, 0);
            using (var db = new TdsPeer(sql => { if (!stampRead && sql.Contains("MAX(stamp)")) shut = stampRead = true; return table.Answer(sql); }))
            {
                gate.Start();
                Task.Run(async () =>
                {
                    while (true)
                    {
                        var client = await gate.AcceptTcpClientAsync();
                        if (shut) { client.Close(); continue; }
                        var server = new TcpClient("127.0.0.1", db.Port);
                        _ = client.GetStream().CopyToAsync(server.GetStream()).ContinueWith(t => server.Close());
                        _ = server.GetStream().CopyToAsync(client.GetStream());
                    }
                });
                var cache = new BroadcastCachedDataProvider("Data Source=127.0.0.1," + ((IPEndPoint)gate.LocalEndpoint).Port + ";Initial Catalog=BROADCASTBL;User ID=t;Password=t;Pooling=false;Connect Timeout=2");
                cache.RefreshBroadcastCacheSync();
                shut = false;
                cache.RefreshBroadcastCacheSync();
                gate.Stop();

                Assert.Equal("Morning show", cache.GetBroadcastCached(1).Name);
            }
        }
    }
}

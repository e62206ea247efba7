using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using Solrovan.Licence.Base;
using Solrovan.Licence.Base.Role.Model;
using Solrovan.Licence.Base.Session.Model;
using Xunit;

namespace KernelServices.Tests
{
    public class LicenceClientTests
    {
        /// <summary>
        /// A licence server of the test's own: it grants nothing.
        /// </summary>
        [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession)]
        private class RefusingLicenceService : ID2LicenceService
        {
            public LicenceRole[] GetLicenceRoles() => new LicenceRole[0];
            public LicenceRoleInfo[] GetAvailableLicenceRoles(string user_id) => new LicenceRoleInfo[0];
            public byte[] GetLicenceFile(string role_key_name, byte[] key, byte[] iv) => null;
            public LicenceSession StartLicenceSession(string uid, LicenceRoleInfo info, byte[] key, byte[] iv) => new LicenceSession("Refused", "No licence for " + info.KeyName);
            public LicenceSession ExtendLicenceSession(string time, string uid, LicenceRoleInfo info, byte[] key, byte[] iv) => new LicenceSession(time, "Refused", "No licence");
            public LicenceSession StopLicenceSession(string time, string uid, LicenceRoleInfo info) => new LicenceSession(time, "Stopped", null);
        }

        [Fact]
        public void ClientAsksTheServerAndGetsItsRefusal()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            var service = new ServiceHost(typeof(RefusingLicenceService));
            service.AddServiceEndpoint(typeof(ID2LicenceService), new NetTcpBinding(SecurityMode.None), string.Format("net.tcp://127.0.0.1:{0}/D3Services/LicenceService", port));
            service.Open();
            try
            {
                var client = new D2LicenceClient("127.0.0.1", port);
                var role = new LicenceRoleInfo("ONAIR", LicenceType.Personal);

                Assert.Empty(client.GetAvailableLicenceRoles("user1"));
                Assert.Null(client.GetLicenceFile("ONAIR", new byte[16], new byte[16]));
                var session = client.StartLicenceSession("user1", role, new byte[16], new byte[16]);
                Assert.Equal("Refused", session.Status);
                Assert.Equal("No licence for ONAIR", session.Error);
                client.Close();
            }
            finally
            {
                service.Close();
            }
        }
    }
}

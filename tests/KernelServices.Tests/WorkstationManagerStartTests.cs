using System.Data.SqlClient;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using WorkstationManager.Root.Workstations;
using Xunit;

namespace KernelServices.Tests
{
    public class WorkstationManagerStartTests
    {
        /// <summary>
        /// The form that Main opens reads the workstations when it loads: with no licence database
        /// at the given server, the load fails with the database's error.
        /// </summary>
        [Fact]
        public void FormOverAConnectionStringWithNoDatabaseFailsToLoadTheWorkstations()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            try
            {
                var accepted = listener.AcceptTcpClientAsync();
                accepted.ContinueWith(t => t.Result.Close());
                System.Exception error = null;
                ThreadExceptionEventHandler record = (s, e) => error = e.Exception;
                Application.ThreadException += record;
                using (var form = new WorkstationManagerForm("Data Source=127.0.0.1," + port + ";Initial Catalog=LICENCE;User ID=admin;Password=secret;Connect Timeout=3", new byte[0], new byte[0]))
                    form.Show();
                Application.ThreadException -= record;
                Assert.IsAssignableFrom<SqlException>(error);
                Assert.True(accepted.IsCompleted);
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}

using WorkstationManager.Root;
using Xunit;

namespace KernelServices.Tests
{
    public class WorkstationManagerTests
    {
        /// <summary>
        /// The workstation screens read and change the licence SQL Server database, which does
        /// not run here; the ODBC connection string they are given is turned into SqlClient's.
        /// </summary>
        [Fact]
        public void OdbcConnectionStringOfTheLicenceDatabaseBecomesSqlClients()
        {
            Assert.Equal("SERVER=127.0.0.1;User ID=admin;PWD=secret;Trusted_Connection=no;DATABASE=LICENCE;",
                SqlAccess.GetAdoConnectionString("DRIVER={SQL Server};SERVER=127.0.0.1;UID=admin;PWD=secret;DATABASE=LICENCE"));
            Assert.Equal("Server=127.0.0.1;Database=LICENCE", SqlAccess.GetAdoConnectionString("Server=127.0.0.1;Database=LICENCE"));
        }
    }
}

/*
 * Runs the data handler's queries against a Python SQL server process that is started once for the
 * test class and stopped afterwards. SqlServerStandIn finds the stubs folder, sets the NTLM
 * environment, launches the script with a fresh data folder and reads the port from its first
 * output line. DataHandlerTests then writes and reads through the main and master databases, and
 * checks that failing statements raise SqlException without piling up open TCP connections to that
 * port.
 */
using pelteRa;
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using Xunit;

namespace pelteRa.Tests
{
    /// <summary>
    /// Starts stubs/sqlserver.py, the SQL2008 stand-in, with a new data folder, and gives SqlClient
    /// the NTLM credentials of stubs/ntlm_users.
    /// </summary>
    public class SqlServerStandIn : IDisposable
    {
        /// <summary>
        /// A random name under the temp path, so each run starts with an empty folder that Dispose
        /// deletes.
        /// </summary>
        readonly string dataFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        readonly Process server;
        /// <summary>
        /// Static so that tests can read the port through the type without holding the fixture
        /// instance.
        /// </summary>
        public static int Port;

        public SqlServerStandIn()
        {
            string stubs = AppDomain.CurrentDomain.BaseDirectory;
            // Climbs parent folders from the build output until one holds stubs; trimming the
            // trailing slash makes GetDirectoryName drop a whole folder rather than only the
            // slash.
            while (!Directory.Exists(Path.Combine(stubs, "stubs")))
                stubs = Path.GetDirectoryName(stubs.TrimEnd('/'));
            stubs = Path.Combine(stubs, "stubs");
            // Both variables are set before Process.Start, so the launched script inherits them.
            Environment.SetEnvironmentVariable("NTLM_USER_FILE", Path.Combine(stubs, "ntlm_users"));
            Environment.SetEnvironmentVariable("NTLMUSER", "pelteRa");
            server = Process.Start(new ProcessStartInfo("/usr/bin/python3", Path.Combine(stubs, "sqlserver.py") + " " + dataFolder)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // Blocks until the script prints its first line, and null means its output closed
            // first. The port is the text after the last colon, so a line ending in host:14330
            // gives 14330.
            string ready = server.StandardOutput.ReadLine();
            if (ready == null)
                throw new InvalidOperationException("the SQL2008 stand-in did not start");
            Port = int.Parse(ready.Substring(ready.LastIndexOf(':') + 1));
        }

        public void Dispose()
        {
            // The process is killed and awaited before its data folder is deleted recursively, so
            // nothing is still using the folder when it is removed.
            server.Kill();
            server.WaitForExit();
            Directory.Delete(dataFolder, true);
        }
    }

    /// <summary>
    /// IClassFixture makes xUnit create one server for all facts in this class and dispose of it
    /// after the last one.
    /// </summary>
    public class DataHandlerTests : IClassFixture<SqlServerStandIn>
    {
        [Fact]
        public void DataHandler_WritesAndReadsBothDatabases()
        {
            // The test expects -1 for a statement that changes no rows and 1 for each single-row
            // insert. The parameter keys carry the same @ prefix as the SQL.
            Assert.Equal(-1, dataHandler.updateData("CREATE TABLE guest (id INTEGER, name TEXT, rate REAL, photo BLOB, arrived TEXT, vip INTEGER)"));
            var guest = new Hashtable
            {
                { "@id", 7 }, { "@name", "Asha" }, { "@rate", 2.5 }, { "@photo", new byte[] { 1, 2 } },
                { "@arrived", new DateTime(2024, 2, 29, 12, 30, 0) }, { "@vip", true }
            };
            Assert.Equal(1, dataHandler.updateData("INSERT INTO guest VALUES (@id, @name, @rate, @photo, @arrived, @vip)", guest));
            // 8L and DBNull.Value check that long values and a database null pass through as
            // parameters.
            Assert.Equal(1, dataHandler.updateData("INSERT INTO guest (id, name) VALUES (@id, @name)", new Hashtable { { "@id", 8L }, { "@name", DBNull.Value } }));

            DataRow row = dataHandler.getDataSet("SELECT * FROM guest WHERE id = @id", new Hashtable { { "@id", 7 } }).Tables[0].Rows.Cast<DataRow>().Single();
            // Values come back in their stored types: the int id and the bool as 64-bit integers,
            // the DateTime as text with milliseconds, and the bytes unchanged.
            Assert.Equal(new object[] { 7L, "Asha", 2.5, new byte[] { 1, 2 }, "2024-02-29 12:30:00.000", 1L }, row.ItemArray);
            DataTable all = dataHandler.getDataSet("SELECT id, name FROM guest ORDER BY id").Tables[0];
            // ORDER BY makes row 1 the one with id 8, whose name was stored as null.
            Assert.Equal(DBNull.Value, all.Rows[1]["name"]);

            // The master calls reach a separate database, so each sqlite_master listing holds only
            // the table created through it.
            Assert.Equal(-1, dataHandler.updateDataFromMaster("CREATE TABLE login_audit (name TEXT)"));
            Assert.Equal(new object[] { "login_audit" }, dataHandler.getDataSetFromMaster("SELECT name FROM sqlite_master").Tables[0].Rows.Cast<DataRow>().Select(r => r[0]));
            Assert.Equal(new object[] { "guest" }, dataHandler.getDataSet("SELECT name FROM sqlite_master").Tables[0].Rows.Cast<DataRow>().Select(r => r[0]));
        }

        [Fact]
        public void DataHandler_BadSqlThrowsSqlException()
        {
            Assert.Contains("no such table", Assert.Throws<SqlException>(() => dataHandler.getDataSet("SELECT * FROM missing")).Message);
            // A failed statement still gives its connection back to the pool, which reuses it.
            for (int i = 0; i < 10; i++)
            {
                // Both overloads fail here, twenty failing calls in all, so a connection left open
                // per failure would push the count far above two.
                Assert.Throws<SqlException>(() => dataHandler.updateData("DELETE FROM"));
                Assert.Throws<SqlException>(() => dataHandler.updateData("DELETE FROM", new Hashtable()));
            }
            Assert.InRange(IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpConnections()
                .Count(c => c.RemoteEndPoint.Port == SqlServerStandIn.Port && c.State == TcpState.Established), 1, 2);
        }
    }
}

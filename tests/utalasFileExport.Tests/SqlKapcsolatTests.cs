/*
 * Starts the SqlServerStub on a free loopback port and builds the main form with a connection
 * string to it. Checks the SQL status label, first with the right password and then with a wrong
 * one.
 */
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace utalasFileExport.Tests
{
    public class SqlKapcsolatTests
    {
        [Fact]
        public void AllapotSorAKapcsolatotVagyALoginHibatMutatja()
        {
            // Port 0 lets the OS pick a free port. The listener is stopped so the stub can bind
            // it.
            TcpListener szabad = new TcpListener(IPAddress.Loopback, 0);
            szabad.Start();
            int port = ((IPEndPoint)szabad.LocalEndpoint).Port;
            szabad.Stop();
            new Thread(() => SqlServerStub.Program.Main(new[] { port.ToString(), "utalas", "Jelszo1" })) { IsBackground = true }.Start();
            // Gives the stub time to start listening before connecting.
            Thread.Sleep(500);

            string kapcsolat = "Data Source=127.0.0.1," + port + ";Initial Catalog=utalas;User ID=utalas;Connect Timeout=5;Password=";
            FormUtalasFileExport fo = new FormUtalasFileExport("Teszt Kft", "", "", kapcsolat + "Jelszo1");
            fo.sqlKapcsolatEllenorzes();
            // With a good login, the label shows the server address and the version the stub
            // reports.
            Assert.Equal("SQL szerver: 127.0.0.1," + port + ", verzió: 15.00.2000", fo.labelSQLAllapot.Text);

            fo = new FormUtalasFileExport("Teszt Kft", "", "", kapcsolat + "rossz");
            fo.sqlKapcsolatEllenorzes();
            // A wrong password puts the server's login error text into the label.
            Assert.Contains("Login failed for user 'utalas'", fo.labelSQLAllapot.Text);
        }
    }
}

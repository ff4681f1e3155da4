using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;
using CC = SipPhone.VippieII.Properties.ConfigurationSettings;

namespace DorveNex.Tests
{
    /// <summary>The web API stand-in, started on a free port with the accounts alice / alice-pass and bob / bob-pass in a folder of its own.</summary>
    public sealed class WebApiServerProcess : IDisposable
    {
        private readonly Process server;

        /// <summary>
        /// Unique for each instance through a GUID, so parallel servers never share files.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "webapi-" + Guid.NewGuid().ToString("N"));

        public readonly string Url;

        public WebApiServerProcess()
        {
            Directory.CreateDirectory(Folder);
            string accounts = Path.Combine(Folder, "accounts.json");
            File.WriteAllText(accounts, "{ \"clientUser\": \"" + CC.Default.WEBAPI_USER + "\", \"clientPassword\": \"" + CC.Default.WEBAPI_PASSWORD + "\", " +
                "\"minVersion\": \"1.0\", \"offnetPrefix\": \"int\", \"accounts\": [ { \"login\": \"alice\", \"password\": \"alice-pass\", " +
                "\"sipUser\": \"100100\", \"sipPassword\": \"sip-alice\", \"domain\": \"127.0.0.1\", \"balance\": 5, " +
                "\"contacts\": [ { \"firstName\": \"Bob\", \"lastName\": \"Green\", \"items\": [ { \"label\": \"Mobile\", \"value\": \"100200\" } ] }, " +
                "{ \"firstName\": \"Carol\", \"lastName\": \"White\", \"items\": [ { \"label\": \"Mobile\", \"value\": \"48600100200\" } ] } ] }, " +
                "{ \"login\": \"bob\", \"password\": \"bob-pass\", \"sipUser\": \"100200\", \"sipPassword\": \"sip-bob\", \"domain\": \"127.0.0.1\", " +
                "\"profile\": { \"fn\": \"Bob\", \"ln\": \"Green\" } } ] }");
            // Binding to port 0 makes the OS choose a free port. The listener is stopped before
            // the server starts so that the server can bind the port itself.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            // CodeBase is a file URI, so it is converted to a local path to find the executable
            // beside the test assembly.
            string exe = Path.Combine(Path.GetDirectoryName(new Uri(typeof(WebApiServerProcess).Assembly.CodeBase).LocalPath), "WebApiServer.exe");
            bool mono = Type.GetType("Mono.Runtime") != null;
            server = new Process { StartInfo = new ProcessStartInfo(mono ? "mono" : exe, (mono ? "\"" + exe + "\" " : "") + port + " \"" + accounts + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            } };
            ManualResetEventSlim listening = new ManualResetEventSlim();
            // Attached before Start and BeginOutputReadLine so no early output line is missed;
            // Data is null at the end of the stream.
            server.OutputDataReceived += (sender, e) => { if (e.Data != null && e.Data.Contains("listening")) listening.Set(); };
            server.Start();
            server.BeginOutputReadLine();
            // If nothing is printed within 30 seconds the assertion throws, so the constructor
            // fails.
            Assert.True(listening.Wait(TimeSpan.FromSeconds(30)), "the web API stand-in did not start");
            Url = "http://127.0.0.1:" + port + "/";
        }

        public void Dispose()
        {
            // Waiting for the exit first means the folder is no longer in use by the server when
            // it is deleted.
            server.Kill();
            server.WaitForExit();
            Directory.Delete(Folder, true);
        }
    }

    /// <summary>
    /// A test whose window runs in a process of its own (see MainWindowSignInTests.RunOwnProcess), against a web API
    /// stand-in of its own, with the user's data in a folder of its own.
    /// </summary>
    public abstract class WindowProcessTest : IDisposable
    {
        /// <summary>
        /// Field initializers run for each test instance, and xUnit creates a new instance for
        /// every test, so each test gets its own server and data folder.
        /// </summary>
        protected readonly WebApiServerProcess server = new WebApiServerProcess();
        protected readonly string dataFolder = Path.Combine(Path.GetTempPath(), "DorveNexWin" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            server.Dispose();
            // DirectoryNotFoundException derives from IOException, so a data folder that was never
            // created is ignored too.
            try { Directory.Delete(dataFolder, true); } catch (IOException) { }
        }
    }
}

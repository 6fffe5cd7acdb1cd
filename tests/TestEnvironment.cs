using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using MELDADEX.APP.BO;
using MELDADEX.APP.Common;
using MELDADEX.POP.BO;
using MELDADEX.RMSPOP.Common;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MELDADEX.POP.RP.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in once for the test run and builds business rules against it.
    /// </summary>
    public static class TestEnvironment
    {
        public const int SqlPort = 14331;

        private static readonly object gate = new object();
        private static Process sqlServer;

        public static string RepoRoot
        {
            get
            {
                DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (!File.Exists(Path.Combine(dir.FullName, "MELDADEX.POP.RP.slnx"))) dir = dir.Parent;
                return dir.FullName;
            }
        }

        public static string ConnectionString
        {
            get { return "Data Source=127.0.0.1," + SqlPort + ";Initial Catalog=RMS;User ID=sa;Password=sa;Encrypt=false"; }
        }

        /// <summary>
        /// Starts the stand-in (a fresh database) unless it runs, and points the settings at it.
        /// </summary>
        public static void StartSqlServer()
        {
            lock (gate)
            {
                AppSettings.Database.ConnectionString = ConnectionString;
                if (sqlServer != null) return;
                string dll = Directory.GetFiles(Path.Combine(RepoRoot, "stubs", "SqlServer", "bin"), "SqlServer.dll", SearchOption.AllDirectories).First();
                ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + dll + "\" " + SqlPort) { UseShellExecute = false };
                sqlServer = Process.Start(start);
                AppDomain.CurrentDomain.DomainUnload += (s, e) => Stop(sqlServer);
                AppDomain.CurrentDomain.ProcessExit += (s, e) => Stop(sqlServer);
                WaitForPort(SqlPort);
            }
        }

        private static void Stop(Process process)
        {
            try
            {
                if (!process.HasExited) process.Kill();
            }
            catch (Exception)
            {
            }
        }

        public static void WaitForPort(int port)
        {
            for (int i = 0; i < 300; i++)
            {
                try
                {
                    using (TcpClient client = new TcpClient("127.0.0.1", port)) return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new TimeoutException("Nothing listens on port " + port);
        }

        /// <summary>
        /// A business rule on the stand-in with every report right, as the shipped App.config grants.
        /// </summary>
        public static BusinessRule CreateBusinessRule(params string[] viewOnly)
        {
            StartSqlServer();
            SessionRMS session = new SessionRMS(ConnectionString);
            string[] rights = typeof(MELDADEX.APP.Core.Shared.Contracts.ManagerRights).GetNestedTypes()
                .SelectMany(t => t.GetNestedTypes()).SelectMany(t => t.GetNestedTypes())
                .SelectMany(t => t.GetFields()).Select(f => (string)f.GetValue(null)).ToArray();
            return new BusinessRule(session, new ContextAccessManager(rights, viewOnly));
        }

        /// <summary>
        /// Answers the next modal form of type T (a dialog or message box) on the UI thread's
        /// message loop: the action runs on it, then it closes with the result.
        /// </summary>
        public static void AnswerNextDialog<T>(Action<T> action, DialogResult result) where T : Form
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && f.Modal);
                if (form == null) return;
                timer.Stop();
                timer.Dispose();
                if (action != null) action(form);
                form.DialogResult = result;
            };
            timer.Start();
        }
    }
}

// Stand-in for Microsoft SQL Server: a TDS listener over SQLite. It accepts the connections of
// System.Data.SqlClient on 127.0.0.1, runs each statement on an in-memory SQLite database loaded
// from database.sql, and answers in TDS. Usage: dotnet SqlServer.dll <port> [database.sql]

using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
    /// <summary>
    /// Starts the listener and serves each client connection on its own thread.
    /// </summary>
    internal static class Program
    {
        #region Entry point

        /// <summary>
        /// Loads the database script, then accepts connections until the process is stopped.
        /// </summary>
        /// <param name="args">Port (default 14330), then an optional path of the database script.</param>
        /// <returns>Exit code; 2 for bad arguments.</returns>
        private static int Main(string[] args)
        {
            int port = 14330;
            if (args.Length > 0 && !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: SqlServer <port> [database.sql]");
                return 2;
            }

            string script = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "database.sql");
            SqliteBackend backend = new SqliteBackend(File.ReadAllText(script));

            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port + " (database " + script + ")");

            int spid = 51;
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                TdsSession session = new TdsSession(client, backend, (ushort)Interlocked.Increment(ref spid));
                Thread thread = new Thread(session.Run);
                thread.IsBackground = true;
                thread.Start();
            }
        }

        #endregion
    }
}

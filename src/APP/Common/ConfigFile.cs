using System;
using System.Configuration;

namespace MELDADEX.APP.Common
{
    /// <summary>
    /// Where the program runs from.
    /// </summary>
    public static class ConfigFile
    {
        /// <summary>
        /// Folder of the running program; report templates lie in its PopReports folder.
        /// </summary>
        public static string AppPath
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }
    }

    /// <summary>
    /// Settings of the program, read from its App.config.
    /// </summary>
    public static class AppSettings
    {
        /// <summary>
        /// The store database.
        /// </summary>
        public static class Database
        {
            private static string connectionString;

            /// <summary>
            /// The "RMS" connection string of App.config unless the start sets another.
            /// </summary>
            public static string ConnectionString
            {
                get
                {
                    if (connectionString == null)
                    {
                        ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["RMS"];
                        connectionString = setting == null ? null : setting.ConnectionString;
                    }
                    return connectionString;
                }
                set { connectionString = value; }
            }
        }

        /// <summary>
        /// The mail server that reports are sent through.
        /// </summary>
        public static class Smtp
        {
            private static string host;
            private static int? port;
            private static string from;

            /// <summary>
            /// SmtpHost of App.config unless set.
            /// </summary>
            public static string Host
            {
                get { return host ?? ConfigurationManager.AppSettings["SmtpHost"]; }
                set { host = value; }
            }

            /// <summary>
            /// SmtpPort of App.config unless set.
            /// </summary>
            public static int Port
            {
                get { return port ?? int.Parse(ConfigurationManager.AppSettings["SmtpPort"]); }
                set { port = value; }
            }

            /// <summary>
            /// MailFrom of App.config unless set: the sender of every message.
            /// </summary>
            public static string From
            {
                get { return from ?? ConfigurationManager.AppSettings["MailFrom"]; }
                set { from = value; }
            }
        }
    }
}

/*
 * Starts the report application. CreateBusinessRule reads appSettings into a session, store
 * address, rights and tax flags, and Main hands the finished business rule to the main form. All
 * settings are read before any window opens, so a missing or malformed enum or flag setting throws
 * out of Main.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Windows.Forms;
using MELDADEX.APP.BO;
using MELDADEX.APP.Common;
using MELDADEX.APP.Core.Shared.Contracts;
using MELDADEX.POP.BO;
using MELDADEX.RMSPOP.Common;

namespace MELDADEX.POP.RP
{
    /// <summary>
    /// Starts the report module: reads App.config, builds the business rule and opens the report
    /// menu.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on its UI thread.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new frmMain(CreateBusinessRule()));
        }

        /// <summary>
        /// The session, store, tax flags and rights of App.config.
        /// </summary>
        public static BusinessRule CreateBusinessRule()
        {
            SessionRMS session = new SessionRMS(AppSettings.Database.ConnectionString);
            session.Config.PathPurchaseOrder = Setting("PathPurchaseOrder");
            session.Config.PathTransferIn = Setting("PathTransferIn");
            session.Config.PathTransferOut = Setting("PathTransferOut");
            session.Config.PathInvoice = Setting("PathInvoice");
            session.Store.Name = Setting("StoreName");
            // The name must match a TaxSystemEnum member in exact case; a missing setting throws
            // ArgumentNullException, an unknown one ArgumentException.
            session.Store.TaxSystem = (TaxSystemEnum)Enum.Parse(typeof(TaxSystemEnum), Setting("StoreTaxSystem"));
            session.Store.Address = new recAddress
            {
                Address1 = Setting("StoreAddress1"),
                Address2 = Setting("StoreAddress2"),
                City = Setting("StoreCity"),
                State = Setting("StoreState"),
                Zip = Setting("StoreZip")
            };

            ContextAccessManager access = new ContextAccessManager(List("Rights"), List("ViewOnlyRights"));
            BusinessRule br = new BusinessRule(session, access);
            // bool.Parse takes "true" or "false" in any case; a missing or other value throws.
            br.Configuration.TaxonReturn = bool.Parse(Setting("TaxonReturn"));
            br.Configuration.TaxonSell = bool.Parse(Setting("TaxonSell"));
            return br;
        }

        private static string Setting(string name)
        {
            // A key absent from App.config yields null, so unset paths and store fields stay null.
            return ConfigurationManager.AppSettings[name];
        }

        /// <summary>
        /// A comma-separated setting as a list; a missing setting is empty.
        /// </summary>
        private static string[] List(string name)
        {
            // Pieces are trimmed and blanks dropped, so " A, ,B," gives A and B.
            return (Setting(name) ?? "").Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();
        }
    }
}

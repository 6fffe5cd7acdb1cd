using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using MELDADEX.APP.Common;
using MELDADEX.APP.ReportViewer.Shared;
using MELDADEX.POP.BO;

namespace MELDADEX.RMSPOP.Common
{
    /// <summary>
    /// The signed-in session: its database, store, settings and option texts.
    /// </summary>
    public class SessionRMS
    {
        #region Constructors

        public SessionRMS(string connectionString)
        {
            this.ConnectionString = connectionString;
            this.Config = new SessionConfig();
            this.Store = new recStore();
            this.TextOpt = new OptionTexts();
        }

        #endregion

        #region Properties

        public string ConnectionString { get; private set; }

        public SessionConfig Config { get; private set; }

        public recStore Store { get; set; }

        /// <summary>
        /// Option texts by list, value and type: TextOpt["DocType", 2, 0] is "Transfer In".
        /// </summary>
        public OptionTexts TextOpt { get; private set; }

        #endregion

        #region Events

        /// <summary>
        /// Raised when a report viewer's tool (such as e-mail) has done its work.
        /// </summary>
        public event EventHandler<ToolButtonEventArgs> ToolButtonClicked;

        public void RaiseEventToolButtonClicked(ToolButtonEventArgs e)
        {
            if (this.ToolButtonClicked != null) this.ToolButtonClicked(this, e);
        }

        #endregion
    }

    /// <summary>
    /// Template paths that the head office sets per order document; empty means the default
    /// template of PopReports.
    /// </summary>
    public class SessionConfig
    {
        public string PathPurchaseOrder { get; set; }

        public string PathTransferIn { get; set; }

        public string PathTransferOut { get; set; }

        public string PathInvoice { get; set; }
    }

    /// <summary>
    /// The option lists of Options.xml, shipped beside the program.
    /// </summary>
    public class OptionTexts
    {
        private XDocument options;

        /// <summary>
        /// Text of the value in the list of that index and type; a value with no entry gives its
        /// own text.
        /// </summary>
        public string this[string index, object value, int type]
        {
            get
            {
                if (this.options == null) this.options = XDocument.Load(Path.Combine(ConfigFile.AppPath, "RMSPOP", "Common", "Options.xml"));
                string code = Convert.ToString(value, CultureInfo.InvariantCulture);
                XElement option = this.options.Root.Elements("List")
                    .Where(l => (string)l.Attribute("Index") == index && (int)l.Attribute("Type") == type)
                    .SelectMany(l => l.Elements("Option"))
                    .FirstOrDefault(o => (string)o.Attribute("Value") == code);
                return option == null ? code : (string)option.Attribute("Text");
            }
        }
    }

    /// <summary>
    /// A currency and the culture its amounts are written in.
    /// </summary>
    public class horCurrency
    {
        public horCurrency(int id, CultureInfo culture)
        {
            this.ID = id;
            this.Culture = culture;
        }

        public int ID { get; private set; }

        public CultureInfo Culture { get; private set; }
    }
}

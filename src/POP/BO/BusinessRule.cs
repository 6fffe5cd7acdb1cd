using System.Data.SqlClient;
using System.Globalization;
using MELDADEX.APP.BO;
using MELDADEX.APP.Core.Shared.Contracts;
using MELDADEX.POP.DB;
using MELDADEX.RMSPOP.Common;
using MELDADEX.RMSPOP.DB;

namespace MELDADEX.POP.BO
{
    /// <summary>
    /// The purchasing rules and services that reports read: the session, the user's rights, the
    /// table schema, the database and the store's tax configuration.
    /// </summary>
    public class BusinessRule
    {
        #region Constructors

        public BusinessRule(SessionRMS session, ContextAccessManager accessManager)
        {
            this.Session = session;
            this.AccessManager = accessManager;
            this.TableSchema = new TableSchema();
            this.DbRms = new DbRms(this);
            this.Configuration = new BusinessConfiguration();
            this.Shared = new BusinessShared(this);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Name of the ReportOrderType whose template path the session's settings give; empty for
        /// the default templates.
        /// </summary>
        public string strOrderType { get; set; }

        public SessionRMS Session { get; private set; }

        public ContextAccessManager AccessManager { get; set; }

        public TableSchema TableSchema { get; private set; }

        public DbRms DbRms { get; private set; }

        public BusinessConfiguration Configuration { get; private set; }

        public BusinessShared Shared { get; private set; }

        #endregion
    }

    /// <summary>
    /// The store's tax settings for buyback items.
    /// </summary>
    public class BusinessConfiguration
    {
        /// <summary>
        /// Tax is taken back when an item is bought back.
        /// </summary>
        public bool TaxonReturn { get; set; }

        /// <summary>
        /// Tax is charged when an item is sold.
        /// </summary>
        public bool TaxonSell { get; set; }
    }

    /// <summary>
    /// Shared lookups of the store database.
    /// </summary>
    public class BusinessShared
    {
        public BusinessShared(BusinessRule br)
        {
            this.Currency = new CurrencyList(br);
        }

        public CurrencyList Currency { get; private set; }
    }

    /// <summary>
    /// The Currency table by ID.
    /// </summary>
    public class CurrencyList
    {
        private readonly BusinessRule br;

        public CurrencyList(BusinessRule br)
        {
            this.br = br;
        }

        /// <summary>
        /// Reads the currency row of the ID; its culture is one whose ISO currency symbol is the
        /// row's code, else the invariant culture.
        /// </summary>
        public horCurrency this[int id]
        {
            get
            {
                string code = null;
                using (SqlConnection cn = new SqlConnection(this.br.Session.ConnectionString))
                using (SqlCommand cmd = new SqlCommand("SELECT Code FROM Currency WHERE ID = @ID", cn))
                {
                    cmd.Parameters.AddWithValue("@ID", id);
                    cn.Open();
                    object value = cmd.ExecuteScalar();
                    if (value != null && value != System.DBNull.Value) code = ((string)value).Trim();
                }
                return new horCurrency(id, CultureOf(code));
            }
        }

        private static CultureInfo CultureOf(string code)
        {
            CultureInfo found = null;
            foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
            {
                RegionInfo region;
                try
                {
                    region = new RegionInfo(culture.Name);
                }
                catch (System.ArgumentException)
                {
                    continue;
                }
                if (region.ISOCurrencySymbol != code) continue;
                // An English culture is preferred, so USD gives en-US and EUR en-IE.
                if (found == null || (culture.TwoLetterISOLanguageName == "en" && found.TwoLetterISOLanguageName != "en")) found = culture;
            }
            return found ?? CultureInfo.InvariantCulture;
        }
    }

    /// <summary>
    /// The store the session runs in.
    /// </summary>
    public class recStore
    {
        public string Name { get; set; }

        public recAddress Address { get; set; }

        public TaxSystemEnum TaxSystem { get; set; }
    }

    /// <summary>
    /// A postal address.
    /// </summary>
    public class recAddress
    {
        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Zip { get; set; }
    }
}

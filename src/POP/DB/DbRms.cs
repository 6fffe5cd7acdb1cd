using MELDADEX.POP.BO;
using MELDADEX.POP.DB.SQL;

namespace MELDADEX.POP.DB
{
    /// <summary>
    /// The program's access to the store database (Microsoft Dynamics RMS).
    /// </summary>
    public class DbRms
    {
        #region Variables
        private readonly SqlSelect m_oSelect;
        #endregion

        #region Constructors
        /// <summary>
        /// Database access for the session of <paramref name="br"/>.
        /// </summary>
        public DbRms(BusinessRule br)
        {
            this.m_oSelect = new SqlSelect(br);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Reading of report rows.
        /// </summary>
        public SqlSelect Select
        {
            get { return this.m_oSelect; }
        }
        #endregion
    }
}

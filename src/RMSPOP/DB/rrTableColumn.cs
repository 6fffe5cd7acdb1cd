namespace MELDADEX.RMSPOP.DB
{
    /// <summary>
    /// A column of a report table: its name, the title shown to the user, its type and the SQL
    /// expression that a filter on it compares (table.field, e.g. Supplier.Code).
    /// </summary>
    public class rrTableColumn
    {
        #region Variables
        private readonly string m_strName;
        private readonly string m_strTitle;
        private readonly rrTableColumnType m_eType;
        private readonly string m_strTable;
        private readonly string m_strField;
        #endregion

        #region Constructors
        /// <summary>
        /// A column of the query's main table: its expression is A.name.
        /// </summary>
        public rrTableColumn(string name, string title, rrTableColumnType type)
            : this(name, title, type, null, null)
        {
        }

        /// <summary>
        /// A column read from table.field of the query (table is the alias used in the query).
        /// </summary>
        public rrTableColumn(string name, string title, rrTableColumnType type, string table, string field)
        {
            this.m_strName = name;
            this.m_strTitle = string.IsNullOrEmpty(title) ? name : title;
            this.m_eType = type;
            this.m_strTable = table;
            this.m_strField = field;
        }

        /// <summary>
        /// A column with a lookup: refType and refTable name a lookup list; this module does not
        /// use them, the column filters like the 5-argument form.
        /// </summary>
        public rrTableColumn(string name, string title, rrTableColumnType type, string table, string field, int refType, string refTable)
            : this(name, title, type, table, field)
        {
        }

        /// <summary>
        /// As the 7-argument form; the last argument (lookup data) is not used either.
        /// </summary>
        public rrTableColumn(string name, string title, rrTableColumnType type, string table, string field, int refType, string refTable, object refData)
            : this(name, title, type, table, field)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Name of the column (a name of the report's data, e.g. OrderDate).
        /// </summary>
        public string Name
        {
            get { return this.m_strName; }
        }

        /// <summary>
        /// Title shown to the user, e.g. "Order Date". The name when no title was given.
        /// </summary>
        public string Title
        {
            get { return this.m_strTitle; }
        }

        /// <summary>
        /// Data type of the column.
        /// </summary>
        public rrTableColumnType Type
        {
            get { return this.m_eType; }
        }

        /// <summary>
        /// SQL expression of the column: table.field when both are given, the field alone when only
        /// the field is given, else A.name (A is the main table's alias in every report query).
        /// </summary>
        public string Expression
        {
            get
            {
                bool blnTable = !string.IsNullOrEmpty(this.m_strTable);
                bool blnField = !string.IsNullOrEmpty(this.m_strField);
                if (blnTable && blnField)
                {
                    return this.m_strTable + "." + this.m_strField;
                }
                if (blnField)
                {
                    return this.m_strField;
                }
                return "A." + this.m_strName;
            }
        }
        #endregion
    }
}

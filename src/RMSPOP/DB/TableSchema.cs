using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using MELDADEX.APP.Common;

namespace MELDADEX.RMSPOP.DB
{
    /// <summary>
    /// The filterable columns of each report, read from the schema file TableSchema.xml
    /// (src/RMSPOP/DB, copied to RMSPOP/DB under the program folder). Its form:
    /// <code>
    /// &lt;Schema&gt;
    ///   &lt;Table Key="ORDER"&gt;
    ///     &lt;Column Name="OrderDate" Title="Order Date" Type="DateTime" Table="A" Field="OrderDate"/&gt;
    ///   &lt;/Table&gt;
    /// &lt;/Schema&gt;
    /// </code>
    /// Type is a rrTableColumnType name; Table (the alias in the report's query) and Field may be
    /// left out (the column's expression is then A.Name, see rrTableColumn.Expression); Title
    /// defaults to Name. The file is read once per TableSchema, on the first AddColumns.
    /// </summary>
    public class TableSchema
    {
        #region Constants
        /// <summary>
        /// Path of the schema file, relative to the program folder (ConfigFile.AppPath).
        /// </summary>
        private static readonly string c_strRelativePath = Path.Combine(Path.Combine("RMSPOP", "DB"), "TableSchema.xml");
        #endregion

        #region Variables
        /// <summary>
        /// Columns per table key, once the file has been read.
        /// </summary>
        private Dictionary<string, List<rrTableColumn>> m_dicTables;
        #endregion

        #region Constructors
        /// <summary>
        /// A schema over the program's schema file (read when first needed).
        /// </summary>
        public TableSchema()
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds to <paramref name="table"/> the columns listed under <paramref name="key"/> in the
        /// schema file (key case is ignored).
        /// </summary>
        /// <exception cref="ArgumentException">The file has no table with this key.</exception>
        public void AddColumns(rrTable table, string key)
        {
            List<rrTableColumn> lstColumns;
            if (key == null || !this.Tables.TryGetValue(key, out lstColumns))
            {
                throw new ArgumentException("The table schema has no table '" + key + "'.", "key");
            }
            // Columns cannot change once made, so the tables can share them.
            foreach (rrTableColumn col in lstColumns)
            {
                table.AddColumn(col);
            }
        }

        /// <summary>
        /// The columns per key, read from the file on first use.
        /// </summary>
        private Dictionary<string, List<rrTableColumn>> Tables
        {
            get
            {
                if (this.m_dicTables == null)
                {
                    this.m_dicTables = Load(Path.Combine(ConfigFile.AppPath, c_strRelativePath));
                }
                return this.m_dicTables;
            }
        }

        /// <summary>
        /// Reads the schema file at <paramref name="path"/>.
        /// </summary>
        private static Dictionary<string, List<rrTableColumn>> Load(string path)
        {
            Dictionary<string, List<rrTableColumn>> dicTables = new Dictionary<string, List<rrTableColumn>>(StringComparer.OrdinalIgnoreCase);
            XDocument doc = XDocument.Load(path);
            foreach (XElement xTable in doc.Root.Elements("Table"))
            {
                string strKey = (string)xTable.Attribute("Key");
                List<rrTableColumn> lstColumns = new List<rrTableColumn>();
                foreach (XElement xCol in xTable.Elements("Column"))
                {
                    string strName = (string)xCol.Attribute("Name");
                    rrTableColumnType eType = (rrTableColumnType)Enum.Parse(typeof(rrTableColumnType), (string)xCol.Attribute("Type") ?? "String", true);
                    lstColumns.Add(new rrTableColumn(strName, (string)xCol.Attribute("Title"), eType, (string)xCol.Attribute("Table"), (string)xCol.Attribute("Field")));
                }
                dicTables.Add(strKey, lstColumns);
            }
            return dicTables;
        }
        #endregion
    }
}

namespace MELDADEX.RMSPOP.DB
{
    /// <summary>
    /// Data type of a report column. It decides how a filter value is shown and compared: the upper
    /// bound of a Date or DateTime filter includes that whole day (see SqlSelect.FillReport).
    /// </summary>
    public enum rrTableColumnType
    {
        /// <summary>Text.</summary>
        _String,
        /// <summary>Same as _String.</summary>
        String = _String,
        /// <summary>Whole number.</summary>
        Number,
        /// <summary>Date with time of day.</summary>
        _DateTime,
        /// <summary>Same as _DateTime.</summary>
        DateTime = _DateTime,
        /// <summary>Date.</summary>
        Date,
        /// <summary>Amount of money.</summary>
        Money,
        /// <summary>Quantity, may have decimals.</summary>
        Qty,
        /// <summary>ID of a row in another table (the column's reference table).</summary>
        _Reference
    }
}

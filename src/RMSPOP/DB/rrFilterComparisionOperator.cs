namespace MELDADEX.RMSPOP.DB
{
    /// <summary>
    /// Comparison of a filter condition (SqlSelect.FillReport writes its SQL).
    /// </summary>
    public enum rrFilterComparisionOperator
    {
        /// <summary>Column equals the value.</summary>
        _Equal,
        /// <summary>Column differs from the value.</summary>
        _NotEqual,
        /// <summary>Column matches the value as a LIKE pattern.</summary>
        _Like,
        /// <summary>Column is at least the value.</summary>
        _From,
        /// <summary>Column is at most the value.</summary>
        _To,
        /// <summary>Column lies between the value and the second value, both included.</summary>
        _Range,
        /// <summary>Same as _Range.</summary>
        Between = _Range
    }
}

using System;
using Infragistics.Win;

namespace MELDADEX.RMSPOP.Forms
{
    /// <summary>
    /// Helpers for filling form controls.
    /// </summary>
    public static class FormHelper
    {
        #region Value lists

        /// <summary>
        /// Replaces the items with one item per entry of a ';'-separated list (e.g. a report's
        /// SortOrderList "Order Date;Supplier"). Entries are trimmed, empty ones skipped; a null or
        /// empty list leaves no items. Each item's value and text is the entry.
        /// </summary>
        /// <param name="items">The combo editor's items.</param>
        /// <param name="list">The entries, separated by ';' (line breaks also separate).</param>
        public static void StringToValueListCollection(ValueListItemsCollection items, string list)
        {
            items.Clear();
            if (string.IsNullOrEmpty(list))
            {
                return;
            }

            foreach (string entry in list.Split(new char[] { ';', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string text = entry.Trim();
                if (text.Length > 0)
                {
                    items.Add(text, text);
                }
            }
        }

        #endregion
    }
}

namespace MELDADEX.APP.Common
{
    /// <summary>
    /// Kind of an entry of the report menu.
    /// </summary>
    public enum MenuTreeItemType
    {
        Root,
        Report
    }

    /// <summary>
    /// One entry of the report menu: a root group or a report under its parent key.
    /// </summary>
    public class MenuTreeItem
    {
        #region Constructors

        public MenuTreeItem(string key, string text, MenuTreeItemType type, string parentKey, int position, bool beginGroup, bool visible)
        {
            this.Key = key;
            this.Text = text;
            this.Type = type;
            this.ParentKey = parentKey;
            this.Position = position;
            this.BeginGroup = beginGroup;
            this.Visible = visible;
        }

        #endregion

        #region Properties

        public string Key { get; private set; }

        public string Text { get; private set; }

        public MenuTreeItemType Type { get; private set; }

        /// <summary>
        /// Key of the root entry; null for a root.
        /// </summary>
        public string ParentKey { get; private set; }

        /// <summary>
        /// 0 for roots, 1 for reports.
        /// </summary>
        public int Position { get; private set; }

        /// <summary>
        /// The entry starts a new group of its menu.
        /// </summary>
        public bool BeginGroup { get; private set; }

        /// <summary>
        /// False when the user's rights hide the entry.
        /// </summary>
        public bool Visible { get; private set; }

        #endregion
    }
}

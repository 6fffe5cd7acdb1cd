// Stand-in for the Infragistics Windows Forms controls: the shared types of Infragistics.Win
// (appearance, option enums and the value list behind the combo editor).
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Infragistics.Win
{
    #region Enums

    /// <summary>A boolean setting that can be left to its default.</summary>
    public enum DefaultableBoolean { Default, True, False }

    /// <summary>Auto-complete behaviour of an editor.</summary>
    public enum AutoCompleteMode { Default, None, Suggest, Append, SuggestAppend }

    /// <summary>Whether a drop-down editor accepts typed text.</summary>
    public enum DropDownStyle { Default, DropDown, DropDownList }

    #endregion

    #region Appearance

    /// <summary>Look of a tool or control; only the image is kept.</summary>
    public class Appearance
    {
        /// <summary>An int index or a string key into the owner's small image list, or an Image.</summary>
        public object Image { get; set; }
    }

    #endregion

    #region Value list

    /// <summary>One entry of a value list: the stored value and the text shown for it.</summary>
    public class ValueListItem
    {
        /// <summary>Creates an item.</summary>
        public ValueListItem(object dataValue, string displayText)
        {
            this.DataValue = dataValue;
            this.DisplayText = displayText;
        }

        /// <summary>The stored value.</summary>
        public object DataValue { get; set; }

        /// <summary>The text shown for the value.</summary>
        public string DisplayText { get; set; }

        /// <summary>The display text (what the ComboBox shows).</summary>
        public override string ToString() => this.DisplayText ?? this.DataValue?.ToString() ?? string.Empty;
    }

    /// <summary>The items of a combo editor, kept in step with the ComboBox items it shows.</summary>
    public class ValueListItemsCollection : IEnumerable<ValueListItem>
    {
        private readonly List<ValueListItem> items = new List<ValueListItem>();
        private readonly ComboBox.ObjectCollection shown;

        internal ValueListItemsCollection(ComboBox.ObjectCollection shown)
        {
            this.shown = shown;
        }

        public int Count => this.items.Count;
        public ValueListItem this[int index] => this.items[index];

        /// <summary>Adds an item and shows it in the combo box.</summary>
        public ValueListItem Add(object dataValue, string displayText)
        {
            ValueListItem item = new ValueListItem(dataValue, displayText);
            this.items.Add(item);
            this.shown.Add(item);
            return item;
        }

        /// <summary>Removes every item.</summary>
        public void Clear()
        {
            this.items.Clear();
            this.shown.Clear();
        }

        public IEnumerator<ValueListItem> GetEnumerator() => this.items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();
    }

    #endregion
}

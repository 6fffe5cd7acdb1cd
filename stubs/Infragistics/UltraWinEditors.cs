// Stand-in for the Infragistics Windows Forms controls: the combo and date editors of
// Infragistics.Win.UltraWinEditors, as the Windows Forms ComboBox and DateTimePicker.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
    /// <summary>A combo box whose items are value list items (data value + display text).</summary>
    public class UltraComboEditor : ComboBox, ISupportInitialize
    {
        private Infragistics.Win.DropDownStyle dropDownStyle;

        /// <summary>Creates the editor.</summary>
        public UltraComboEditor()
        {
            this.Items = new ValueListItemsCollection(base.Items);
        }

        #region Properties

        /// <summary>The items; each one is also a ComboBox item, so SelectedIndex matches.</summary>
        public new ValueListItemsCollection Items { get; }

        /// <summary>Kept only; the ComboBox's own auto-complete stays off.</summary>
        public new Infragistics.Win.AutoCompleteMode AutoCompleteMode { get; set; }

        /// <summary>DropDownList makes the box read-only (ComboBoxStyle.DropDownList).</summary>
        public new Infragistics.Win.DropDownStyle DropDownStyle
        {
            get => this.dropDownStyle;
            set
            {
                this.dropDownStyle = value;
                base.DropDownStyle = value == Infragistics.Win.DropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            }
        }

        #endregion

        /// <summary>Nothing is deferred during initialisation.</summary>
        public void BeginInit() { }

        /// <summary>Nothing is deferred during initialisation.</summary>
        public void EndInit() { }
    }

    /// <summary>A date picker whose Value is an object: a DateTime, or null when nullable and unchecked.</summary>
    public class UltraDateTimeEditor : DateTimePicker, ISupportInitialize
    {
        private bool nullable = true;

        /// <summary>Creates the editor (short date; nullable, shown by a check box).</summary>
        public UltraDateTimeEditor()
        {
            this.Format = DateTimePickerFormat.Short;
            this.ShowCheckBox = true;
        }

        #region Properties

        /// <summary>Whether the value may be null; a nullable editor shows a check box for it.</summary>
        public bool Nullable
        {
            get => this.nullable;
            set
            {
                this.nullable = value;
                this.ShowCheckBox = value;
                this.Checked = this.Checked || !value;
            }
        }

        /// <summary>The date (DateTime), or null when the editor is nullable and unchecked.</summary>
        public new object Value
        {
            get => this.nullable && !this.Checked ? null : (object) base.Value;
            set
            {
                if (value == null)
                {
                    // A non-nullable editor keeps its date.
                    this.Checked = !this.nullable;
                    return;
                }

                DateTime date = Convert.ToDateTime(value);
                base.Value = date < this.MinDate ? this.MinDate : date > this.MaxDate ? this.MaxDate : date;
                this.Checked = true;
            }
        }

        #endregion

        /// <summary>Nothing is deferred during initialisation.</summary>
        public void BeginInit() { }

        /// <summary>Nothing is deferred during initialisation.</summary>
        public void EndInit() { }
    }
}

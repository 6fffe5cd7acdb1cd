using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using MELDADEX.RMSPOP.DB;

namespace MELDADEX.RMSPOP.Forms
{
    /// <summary>
    /// Filter editor of a report view: one row per user condition (column title, operator and
    /// value editors). The user changes or clears the values; <see cref="Filters"/> hands back
    /// the edited conditions.
    /// </summary>
    public class RrAdvFilter : UserControl
    {
        #region Row layout

        private const int RowHeight = 28;
        private const int TitleLeft = 4;
        private const int TitleWidth = 84;
        private const int OperatorLeft = 90;
        private const int OperatorWidth = 48;
        private const int EditorLeft = 140;
        private const int EditorWidth = 228;
        private const int RangeEditorWidth = 112;
        private const int RangeGap = 4;

        #endregion

        #region Fields

        private System.Windows.Forms.Label lblColumnHeader;
        private System.Windows.Forms.Label lblValueHeader;
        private System.Windows.Forms.Panel pnlConditions;
        private System.Windows.Forms.Label lblNoFilter;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The shown rows, in the order of the conditions.
        /// </summary>
        private readonly List<FilterRow> rows = new List<FilterRow>();

        #endregion

        #region Constructors & Destructors

        /// <summary>
        /// Creates an empty filter editor; <see cref="SetFilter"/> fills it.
        /// </summary>
        public RrAdvFilter()
        {
            // Required for Windows Form Designer support
            this.InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblColumnHeader = new System.Windows.Forms.Label();
            this.lblValueHeader = new System.Windows.Forms.Label();
            this.pnlConditions = new System.Windows.Forms.Panel();
            this.lblNoFilter = new System.Windows.Forms.Label();
            this.pnlConditions.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblColumnHeader
            // 
            this.lblColumnHeader.Location = new System.Drawing.Point(4, 4);
            this.lblColumnHeader.Name = "lblColumnHeader";
            this.lblColumnHeader.Size = new System.Drawing.Size(84, 16);
            this.lblColumnHeader.TabIndex = 0;
            this.lblColumnHeader.Text = "Column";
            // 
            // lblValueHeader
            // 
            this.lblValueHeader.Location = new System.Drawing.Point(140, 4);
            this.lblValueHeader.Name = "lblValueHeader";
            this.lblValueHeader.Size = new System.Drawing.Size(228, 16);
            this.lblValueHeader.TabIndex = 1;
            this.lblValueHeader.Text = "Value";
            // 
            // pnlConditions
            // 
            this.pnlConditions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlConditions.AutoScroll = true;
            this.pnlConditions.Controls.Add(this.lblNoFilter);
            this.pnlConditions.Location = new System.Drawing.Point(0, 24);
            this.pnlConditions.Name = "pnlConditions";
            this.pnlConditions.Size = new System.Drawing.Size(372, 264);
            this.pnlConditions.TabIndex = 2;
            // 
            // lblNoFilter
            // 
            this.lblNoFilter.Location = new System.Drawing.Point(4, 4);
            this.lblNoFilter.Name = "lblNoFilter";
            this.lblNoFilter.Size = new System.Drawing.Size(360, 16);
            this.lblNoFilter.TabIndex = 0;
            this.lblNoFilter.Text = "This report has no filter.";
            this.lblNoFilter.Visible = false;
            // 
            // RrAdvFilter
            // 
            this.Controls.Add(this.pnlConditions);
            this.Controls.Add(this.lblValueHeader);
            this.Controls.Add(this.lblColumnHeader);
            this.Name = "RrAdvFilter";
            this.Size = new System.Drawing.Size(372, 288);
            this.pnlConditions.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region Public members

        /// <summary>
        /// Shows the given user conditions for editing. With no conditions, an empty condition
        /// on the view's filter column (or, with none, on each column of the table) is offered
        /// instead (_Range for date columns, _Equal otherwise). Returns false only when there is
        /// no table.
        /// </summary>
        /// <param name="conditions">The view's user conditions (may be null or empty).</param>
        /// <param name="table">The view's table.</param>
        /// <param name="filterColumn">The view's filter column (name or expression).</param>
        public bool SetFilter(rrFilterConditions conditions, rrTable table, string filterColumn)
        {
            this.ClearRows();
            if (table == null)
            {
                this.lblNoFilter.Visible = true;
                return false;
            }

            List<rrFilterCondition> shown = new List<rrFilterCondition>();
            if (conditions != null)
            {
                foreach (rrFilterCondition condition in conditions)
                {
                    if (condition != null && condition.Column != null)
                    {
                        shown.Add(condition);
                    }
                }
            }

            // No user conditions: offer the filter column, or every column when there is none
            // (a custom report), initially empty.
            if (shown.Count == 0)
            {
                IEnumerable<rrTableColumn> offered = string.IsNullOrEmpty(filterColumn) ? table.Columns : new rrTableColumn[] { table[filterColumn] };
                foreach (rrTableColumn column in offered)
                {
                    if (column != null)
                    {
                        rrFilterComparisionOperator op = RrAdvFilter.IsDateColumn(column)
                            ? rrFilterComparisionOperator._Range
                            : rrFilterComparisionOperator._Equal;
                        shown.Add(new rrFilterCondition(column, op, null, null));
                    }
                }
            }

            this.pnlConditions.SuspendLayout();
            foreach (rrFilterCondition condition in shown)
            {
                this.AddRow(condition);
            }
            this.lblNoFilter.Visible = (this.rows.Count == 0);
            this.pnlConditions.ResumeLayout(true);
            return true;
        }

        /// <summary>
        /// A new set of conditions built from the editors: same columns and operators as the
        /// shown conditions, the edited values; a cleared editor gives a null value.
        /// </summary>
        public rrFilterConditions Filters
        {
            get
            {
                rrFilterConditions result = new rrFilterConditions();
                foreach (FilterRow row in this.rows)
                {
                    rrTableColumn column = row.Condition.Column;
                    object value = RrAdvFilter.ReadEditor(row.Editor, column);
                    if (row.Editor2 != null)
                    {
                        object value2 = RrAdvFilter.ReadEditor(row.Editor2, column);
                        result.Add(new rrFilterCondition(column, row.Condition.Operator, value, value2));
                    }
                    else
                    {
                        result.Add(new rrFilterCondition(column, row.Condition.Operator, value));
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Moves the focus to the first value editor, if any.
        /// </summary>
        public void ActivateFieldEditor()
        {
            if (this.rows.Count == 0)
            {
                return;
            }

            Control editor = this.rows[0].Editor;
            editor.Select();
            TextBox txt = editor as TextBox;
            if (txt != null)
            {
                txt.SelectAll();
            }
        }

        #endregion

        #region Rows

        /// <summary>
        /// Removes and disposes the rows of an earlier SetFilter.
        /// </summary>
        private void ClearRows()
        {
            this.pnlConditions.SuspendLayout();
            foreach (FilterRow row in this.rows)
            {
                foreach (Control control in row.Controls())
                {
                    this.pnlConditions.Controls.Remove(control);
                    control.Dispose();
                }
            }
            this.rows.Clear();
            this.pnlConditions.ResumeLayout(false);
        }

        /// <summary>
        /// Adds the label, operator and editor(s) of one condition as the next row.
        /// </summary>
        private void AddRow(rrFilterCondition condition)
        {
            int index = this.rows.Count;
            int top = 4 + index * RrAdvFilter.RowHeight + this.pnlConditions.AutoScrollPosition.Y;
            rrTableColumn column = condition.Column;
            FilterRow row = new FilterRow();
            row.Condition = condition;

            row.Title = new Label();
            row.Title.AutoEllipsis = true;
            row.Title.Location = new Point(RrAdvFilter.TitleLeft, top + 3);
            row.Title.Name = "lblTitle" + index;
            row.Title.Size = new Size(RrAdvFilter.TitleWidth, 16);
            row.Title.Text = string.IsNullOrEmpty(column.Title) ? column.Name : column.Title;

            row.OperatorText = new Label();
            row.OperatorText.Location = new Point(RrAdvFilter.OperatorLeft, top + 3);
            row.OperatorText.Name = "lblOperator" + index;
            row.OperatorText.Size = new Size(RrAdvFilter.OperatorWidth, 16);
            row.OperatorText.Text = RrAdvFilter.OperatorCaption(condition.Operator);

            if (condition.Operator == rrFilterComparisionOperator._Range)
            {
                row.Editor = RrAdvFilter.CreateEditor(column, condition.Value, index, "", RrAdvFilter.EditorLeft, top, RrAdvFilter.RangeEditorWidth);
                row.Editor2 = RrAdvFilter.CreateEditor(column, condition.Value2, index, "To", RrAdvFilter.EditorLeft + RrAdvFilter.RangeEditorWidth + RrAdvFilter.RangeGap, top, RrAdvFilter.RangeEditorWidth);
            }
            else
            {
                row.Editor = RrAdvFilter.CreateEditor(column, condition.Value, index, "", RrAdvFilter.EditorLeft, top, RrAdvFilter.EditorWidth);
            }

            // Tab order: the editors of each row, row by row.
            row.Title.TabIndex = 1 + index * 4;
            row.OperatorText.TabIndex = 2 + index * 4;
            row.Editor.TabIndex = 3 + index * 4;
            if (row.Editor2 != null)
            {
                row.Editor2.TabIndex = 4 + index * 4;
            }

            this.pnlConditions.Controls.AddRange(row.Controls());
            this.rows.Add(row);
        }

        /// <summary>
        /// A date picker with a check box for date columns (unchecked = no value), else a text box.
        /// </summary>
        private static Control CreateEditor(rrTableColumn column, object value, int index, string suffix, int left, int top, int width)
        {
            if (RrAdvFilter.IsDateColumn(column))
            {
                DateTimePicker dtp = new DateTimePicker();
                dtp.Format = DateTimePickerFormat.Short;
                dtp.ShowCheckBox = true;
                dtp.Location = new Point(left, top);
                dtp.Name = "dtpValue" + suffix + index;
                dtp.Size = new Size(width, 20);
                DateTime? date = RrAdvFilter.ToDate(value);
                if (date.HasValue)
                {
                    dtp.Value = RrAdvFilter.Clamp(date.Value, dtp);
                }
                // Checked is set after Value: setting Value may check the box.
                dtp.Checked = date.HasValue;
                return dtp;
            }

            TextBox txt = new TextBox();
            txt.Location = new Point(left, top);
            txt.Name = "txtValue" + suffix + index;
            txt.Size = new Size(width, 20);
            txt.Text = (value == null || Convert.IsDBNull(value)) ? "" : Convert.ToString(value, CultureInfo.CurrentCulture);
            return txt;
        }

        /// <summary>
        /// The value of an editor: the picked date (date part) or null when unchecked; the text
        /// converted for number columns, or null when empty.
        /// </summary>
        private static object ReadEditor(Control editor, rrTableColumn column)
        {
            DateTimePicker dtp = editor as DateTimePicker;
            if (dtp != null)
            {
                return dtp.Checked ? (object)dtp.Value.Date : null;
            }

            string text = editor.Text.Trim();
            if (text.Length == 0)
            {
                return null;
            }

            switch (column.Type)
            {
                case rrTableColumnType.Number:
                    int number;
                    if (int.TryParse(text, NumberStyles.Integer, CultureInfo.CurrentCulture, out number))
                    {
                        return number;
                    }
                    break;
                case rrTableColumnType.Money:
                case rrTableColumnType.Qty:
                    break;
                default:
                    return text;
            }

            decimal amount;
            if (decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out amount))
            {
                return amount;
            }
            // Not a number: the text is passed on as typed.
            return text;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// True for Date and DateTime columns.
        /// </summary>
        private static bool IsDateColumn(rrTableColumn column)
        {
            return column.Type == rrTableColumnType.Date || column.Type == rrTableColumnType._DateTime;
        }

        /// <summary>
        /// The short text of an operator (as rrFilterConditions.ToString writes it).
        /// </summary>
        private static string OperatorCaption(rrFilterComparisionOperator op)
        {
            switch (op)
            {
                case rrFilterComparisionOperator._Equal: return "=";
                case rrFilterComparisionOperator._NotEqual: return "<>";
                case rrFilterComparisionOperator._Like: return "like";
                case rrFilterComparisionOperator._From: return "from";
                case rrFilterComparisionOperator._To: return "to";
                case rrFilterComparisionOperator._Range: return "between";
                default: return op.ToString();
            }
        }

        /// <summary>
        /// A condition value as a date, or null when it is empty or not a date.
        /// </summary>
        private static DateTime? ToDate(object value)
        {
            if (value == null || Convert.IsDBNull(value))
            {
                return null;
            }
            if (value is DateTime)
            {
                return (DateTime)value;
            }

            DateTime date;
            string text = Convert.ToString(value, CultureInfo.InvariantCulture);
            if (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date)
                || DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                return date;
            }
            return null;
        }

        /// <summary>
        /// Keeps a date inside the picker's range (it throws otherwise).
        /// </summary>
        private static DateTime Clamp(DateTime date, DateTimePicker dtp)
        {
            if (date < dtp.MinDate)
            {
                return dtp.MinDate;
            }
            if (date > dtp.MaxDate)
            {
                return dtp.MaxDate;
            }
            return date;
        }

        #endregion

        #region FilterRow

        /// <summary>
        /// The controls of one shown condition.
        /// </summary>
        private sealed class FilterRow
        {
            public rrFilterCondition Condition;
            public Label Title;
            public Label OperatorText;
            public Control Editor;
            public Control Editor2;

            /// <summary>
            /// All controls of the row.
            /// </summary>
            public Control[] Controls()
            {
                return this.Editor2 == null
                    ? new Control[] { this.Title, this.OperatorText, this.Editor }
                    : new Control[] { this.Title, this.OperatorText, this.Editor, this.Editor2 };
            }
        }

        #endregion
    }
}

// Stand-in for the PerpetuumSoft reporting engine: the renderer. It prints, as lines of text, the
// template title, the parameter values (after the manager's GetReportParameter), then each data
// source bound on the manager: first any plain object as its public properties, then a DataSet's
// tables (each under its name when there are several) or a DataTable as a table (the template's
// Columns if any of them are in the table, else all columns). The lines are split into pages of Document.LinesPerPage lines.

using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using PerpetuumSoft.Reporting.Document;
using PerpetuumSoft.Reporting.DOM;

namespace PerpetuumSoft.Reporting.Components
{
    using RenderedDocument = global::PerpetuumSoft.Reporting.Document.Document;
    using TemplateDocument = global::PerpetuumSoft.Reporting.DOM.Document;

    /// <summary>
    /// Renders a template with a manager's data sources into pages of text lines.
    /// </summary>
    internal static class Renderer
    {
        #region Constants

        private const int MaxColumnWidth = 40;
        private const string Separator = " | ";

        #endregion

        #region Methods

        /// <summary>
        /// Renders the template; <paramref name="manager"/> may be null (then only title and parameters).
        /// </summary>
        public static RenderedDocument Render(TemplateDocument template, ReportManager manager, string defaultTitle)
        {
            manager?.OnGetReportParameter(template.Parameters);

            string title = string.IsNullOrEmpty(template.Title) ? defaultTitle : template.Title;
            List<Line> lines = new List<Line> { new Line(title), new Line(new string('=', Math.Max(1, title.Length))) };
            foreach (Parameter parameter in template.Parameters)
            {
                lines.Add(new Line(parameter.Name + ": " + Format(parameter.Value ?? parameter.DefaultValue)));
            }

            lines.Add(new Line(""));
            if (manager != null)
            {
                // Objects (e.g. the filter parameters) print before the tables.
                foreach (KeyValuePair<string, object> source in manager.DataSources.OrderBy(s => s.Value is DataSet || s.Value is DataTable))
                {
                    AddSource(lines, source.Key, source.Value, template);
                }
            }

            return RenderedDocument.FromLines(title, lines);
        }

        private static void AddSource(List<Line> lines, string name, object value, TemplateDocument template)
        {
            if (value is DataSet dataSet)
            {
                foreach (DataTable table in dataSet.Tables)
                {
                    AddTable(lines, table, template, dataSet.Tables.Count > 1);
                }
            }
            else if (value is DataTable table)
            {
                AddTable(lines, table, template, false);
            }
            else if (value != null)
            {
                // Any other object prints as its public readable properties.
                lines.Add(new Line(name));
                foreach (PropertyInfo property in value.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (property.CanRead && property.GetIndexParameters().Length == 0)
                    {
                        lines.Add(new Line("  " + property.Name + ": " + Format(property.GetValue(value, null))));
                    }
                }

                lines.Add(new Line(""));
            }
        }

        private static void AddTable(List<Line> lines, DataTable table, TemplateDocument template, bool withName)
        {
            // The template's columns found in this table, else (or with All="true") every column of
            // the table, titled and linked as the template says.
            List<DocumentColumn> columns = template.Columns.Where(c => c.Name != null && table.Columns.Contains(c.Name)).ToList();
            if (columns.Count == 0 || template.AllColumns)
            {
                columns = table.Columns.Cast<DataColumn>()
                    .Select(c => template.Columns.FirstOrDefault(t => string.Equals(t.Name, c.ColumnName, StringComparison.OrdinalIgnoreCase))
                        ?? new DocumentColumn { Name = c.ColumnName, Title = c.Caption })
                    .ToList();
            }

            string[] titles = columns.Select(c => string.IsNullOrEmpty(c.Title) ? c.Name : c.Title).ToArray();
            List<string[]> values = table.Rows.Cast<DataRow>()
                .Where(row => row.RowState != DataRowState.Deleted)
                .Select(row => columns.Select(c => Format(row[c.Name])).ToArray()).ToList();
            int[] widths = titles.Select((t, i) => Math.Min(MaxColumnWidth, values.Select(v => v[i].Length).Concat(new[] { t.Length }).Max())).ToArray();

            if (withName)
            {
                lines.Add(new Line(table.TableName));
            }

            lines.Add(TableLine(columns, titles, widths, true));
            lines.Add(new Line(string.Join(Separator, widths.Select(w => new string('-', w)))));
            foreach (string[] row in values)
            {
                lines.Add(TableLine(columns, row, widths, false));
            }

            lines.Add(new Line(string.Format(CultureInfo.InvariantCulture, "{0} row(s)", values.Count)));
            lines.Add(new Line(""));
        }

        private static Line TableLine(List<DocumentColumn> columns, string[] texts, int[] widths, bool isHeader)
        {
            List<Cell> cells = new List<Cell>();
            string text = "";
            for (int i = 0; i < columns.Count; i++)
            {
                if (i > 0)
                {
                    text += Separator;
                }

                string shown = texts[i].Length > widths[i] ? texts[i].Substring(0, widths[i] - 1) + "~" : texts[i].PadRight(widths[i]);
                cells.Add(new Cell { Column = columns[i].Name, Value = texts[i], Hyperlink = columns[i].Hyperlink && !isHeader, Start = text.Length, Length = widths[i] });
                text += shown;
            }

            return new Line(text.TrimEnd(), cells, isHeader);
        }

        /// <summary>
        /// A value as one line of text (dates as yyyy-MM-dd, money with two decimals).
        /// </summary>
        internal static string Format(object value)
        {
            string text;
            switch (value)
            {
                case null:
                case DBNull _:
                    return "";
                case DateTime date:
                    text = date.TimeOfDay == TimeSpan.Zero ? date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : date.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
                    break;
                case decimal number:
                    text = number.ToString("0.00", CultureInfo.InvariantCulture);
                    break;
                case double number:
                    text = number.ToString("0.###", CultureInfo.InvariantCulture);
                    break;
                case float number:
                    text = number.ToString("0.###", CultureInfo.InvariantCulture);
                    break;
                case IFormattable formattable:
                    text = formattable.ToString(null, CultureInfo.InvariantCulture);
                    break;
                default:
                    text = value.ToString() ?? "";
                    break;
            }

            return text.Replace("\r\n", " / ").Replace('\n', ' ').Replace('\r', ' ').Replace('\t', ' ');
        }

        #endregion
    }
}

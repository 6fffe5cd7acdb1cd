// Stand-in for the PerpetuumSoft reporting engine: the rendered document. A rendered report is a
// title and pages of text lines; a line printed from a data row also keeps its cells (column,
// value, position in the line, hyperlink flag) so the viewer can tell which cell was clicked.
// It saves to and loads from plain text (pages separated by a form-feed line).

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace PerpetuumSoft.Reporting.Document
{
    /// <summary>
    /// A rendered report: a title and its pages of text lines.
    /// </summary>
    public class Document
    {
        #region Constants

        /// <summary>
        /// Number of text lines on one page.
        /// </summary>
        public const int LinesPerPage = 50;

        private const string PageBreak = "\f";

        #endregion

        #region Properties

        /// <summary>
        /// The report title.
        /// </summary>
        public string Title { get; set; } = "";

        /// <summary>
        /// The pages, in order (a rendered document has at least one).
        /// </summary>
        public List<Page> Pages { get; } = new List<Page>();

        /// <summary>
        /// All lines of all pages, in order.
        /// </summary>
        public IEnumerable<Line> Lines
        {
            get { return this.Pages.SelectMany(page => page.Lines); }
        }

        /// <summary>
        /// The lines printed from data rows (not headings), in order over all pages.
        /// </summary>
        public List<Line> Rows
        {
            get { return this.Lines.Where(line => line.Cells != null && !line.IsHeader).ToList(); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds the pages from a list of lines, LinesPerPage lines a page.
        /// </summary>
        public static Document FromLines(string title, IList<Line> lines)
        {
            Document document = new Document { Title = title ?? "" };
            for (int start = 0; start < lines.Count || start == 0; start += LinesPerPage)
            {
                Page page = new Page();
                page.Lines.AddRange(lines.Skip(start).Take(LinesPerPage));
                document.Pages.Add(page);
            }

            return document;
        }

        /// <summary>
        /// Index of the first page at or after <paramref name="startPage"/> (wrapping around) that
        /// holds the text (case-insensitive); -1 when none does.
        /// </summary>
        public int FindPage(string text, int startPage)
        {
            if (string.IsNullOrEmpty(text) || this.Pages.Count == 0)
            {
                return -1;
            }

            for (int i = 0; i < this.Pages.Count; i++)
            {
                int index = (Math.Max(0, startPage) + i) % this.Pages.Count;
                if (this.Pages[index].Lines.Any(line => line.Text.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0))
                {
                    return index;
                }
            }

            return -1;
        }

        /// <summary>
        /// The document as plain text: the title line, then the pages' lines, pages separated by a
        /// form-feed line.
        /// </summary>
        public string ToText()
        {
            StringBuilder text = new StringBuilder();
            text.AppendLine(this.Title);
            for (int i = 0; i < this.Pages.Count; i++)
            {
                if (i > 0)
                {
                    text.AppendLine(PageBreak);
                }

                foreach (Line line in this.Pages[i].Lines)
                {
                    text.AppendLine(line.Text);
                }
            }

            return text.ToString();
        }

        /// <summary>
        /// Reads a document written by ToText (lines only; cells are not kept).
        /// </summary>
        public static Document FromText(string text)
        {
            string[] lines = (text ?? "").Replace("\r\n", "\n").TrimEnd('\n').Split('\n');
            Document document = new Document { Title = lines[0] };
            Page page = new Page();
            document.Pages.Add(page);
            foreach (string line in lines.Skip(1))
            {
                if (line == PageBreak)
                {
                    page = new Page();
                    document.Pages.Add(page);
                }
                else
                {
                    page.Lines.Add(new Line(line));
                }
            }

            return document;
        }

        /// <summary>
        /// Writes the document as text to a file.
        /// </summary>
        public void Save(string path)
        {
            File.WriteAllText(path, this.ToText(), Encoding.UTF8);
        }

        /// <summary>
        /// Reads a document saved with Save.
        /// </summary>
        public static Document Load(string path)
        {
            return FromText(File.ReadAllText(path));
        }

        #endregion
    }

    /// <summary>
    /// One page of a rendered document.
    /// </summary>
    public class Page
    {
        /// <summary>
        /// The text lines of the page.
        /// </summary>
        public List<Line> Lines { get; } = new List<Line>();
    }

    /// <summary>
    /// A text line; a line printed from a table keeps its cells.
    /// </summary>
    public class Line
    {
        /// <summary>
        /// Creates a plain text line.
        /// </summary>
        public Line(string text)
        {
            this.Text = text ?? "";
        }

        /// <summary>
        /// Creates a table line from its cells (a heading when <paramref name="isHeader"/>).
        /// </summary>
        public Line(string text, IList<Cell> cells, bool isHeader)
            : this(text)
        {
            this.Cells = cells;
            this.IsHeader = isHeader;
        }

        /// <summary>
        /// The printed text.
        /// </summary>
        public string Text { get; }

        /// <summary>
        /// The cells of a table line; null for other lines.
        /// </summary>
        public IList<Cell> Cells { get; }

        /// <summary>
        /// True for the column headings of a table.
        /// </summary>
        public bool IsHeader { get; }

        /// <summary>
        /// The cell of the given column name, or null.
        /// </summary>
        public Cell this[string column]
        {
            get { return this.Cells?.FirstOrDefault(cell => string.Equals(cell.Column, column, StringComparison.OrdinalIgnoreCase)); }
        }

        /// <summary>
        /// The cell printed at the given character position (the one starting at or before it), or null.
        /// </summary>
        public Cell CellAt(int position)
        {
            return this.Cells?.LastOrDefault(cell => cell.Start <= position) ?? this.Cells?.FirstOrDefault();
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            return this.Text;
        }
    }

    /// <summary>
    /// One cell of a table line.
    /// </summary>
    public class Cell
    {
        /// <summary>
        /// The data column name.
        /// </summary>
        public string Column { get; set; }

        /// <summary>
        /// The full value as text (the printed text may be cut to the column width).
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// True when the template marks the column as a hyperlink.
        /// </summary>
        public bool Hyperlink { get; set; }

        /// <summary>
        /// Character position of the cell in the line text.
        /// </summary>
        public int Start { get; set; }

        /// <summary>
        /// Printed width of the cell.
        /// </summary>
        public int Length { get; set; }
    }
}

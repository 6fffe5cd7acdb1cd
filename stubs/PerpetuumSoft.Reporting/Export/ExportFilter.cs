// Stand-in for the PerpetuumSoft reporting engine: the export filters. The base filter writes a
// rendered document as plain text; the CSV filter writes the table rows as CSV and the HTML filter
// a page of preformatted text. PdfExportFilter (PdfExportFilter.cs) writes a real PDF. The other
// filters keep the settings the designer code gives them and write plain text.

using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace PerpetuumSoft.Reporting.Export
{
    using RenderedDocument = global::PerpetuumSoft.Reporting.Document.Document;

    /// <summary>
    /// Extra export settings (kept, not used).
    /// </summary>
    public class ExtraParameters
    {
    }

    /// <summary>
    /// Base of the export filters: writes the document as plain text.
    /// </summary>
    public class ExportFilter : Component
    {
        /// <summary>
        /// Creates a filter.
        /// </summary>
        public ExportFilter()
        {
        }

        /// <summary>
        /// Creates a filter owned by a container.
        /// </summary>
        public ExportFilter(IContainer container)
        {
            container.Add(this);
        }

        /// <summary>
        /// Extra settings (kept).
        /// </summary>
        public ExtraParameters ExtraParameters { get; set; }

        /// <summary>
        /// Writes the document to a file; <paramref name="showDialog"/> is ignored (no settings dialog).
        /// </summary>
        public virtual void Export(RenderedDocument document, string fileName, bool showDialog)
        {
            File.WriteAllText(fileName, document.ToText(), Encoding.UTF8);
        }
    }
}

namespace PerpetuumSoft.Reporting.Export.Csv
{
    using RenderedDocument = global::PerpetuumSoft.Reporting.Document.Document;

    /// <summary>
    /// Writes the table lines (headings and data rows; a heading cell's value is its title) as CSV.
    /// </summary>
    public class CsvExportFilter : ExportFilter
    {
        /// <summary>Creates a filter.</summary>
        public CsvExportFilter()
        {
        }

        /// <summary>Creates a filter owned by a container.</summary>
        public CsvExportFilter(IContainer container)
            : base(container)
        {
        }

        /// <inheritdoc/>
        public override void Export(RenderedDocument document, string fileName, bool showDialog)
        {
            IEnumerable<string> rows = document.Lines.Where(line => line.Cells != null)
                .Select(line => string.Join(",", line.Cells.Select(cell => Quote(cell.Value))));
            File.WriteAllLines(fileName, rows, Encoding.UTF8);
        }

        private static string Quote(string value)
        {
            return value.IndexOfAny(new[] { ',', '"', '\n' }) >= 0 ? "\"" + value.Replace("\"", "\"\"") + "\"" : value;
        }
    }
}

namespace PerpetuumSoft.Reporting.Export.Html
{
    using RenderedDocument = global::PerpetuumSoft.Reporting.Document.Document;

    /// <summary>
    /// How pages are written (kept).
    /// </summary>
    public enum ExportMode
    {
        /// <summary>All pages in one file.</summary>
        SinglePage,
    }

    /// <summary>
    /// Writes the document as an HTML page of preformatted text.
    /// </summary>
    public class HtmlExportFilter : ExportFilter
    {
        /// <summary>Creates a filter.</summary>
        public HtmlExportFilter()
        {
        }

        /// <summary>Creates a filter owned by a container.</summary>
        public HtmlExportFilter(IContainer container)
            : base(container)
        {
        }

        /// <summary>Page mode (kept).</summary>
        public ExportMode ExportMode { get; set; }

        /// <inheritdoc/>
        public override void Export(RenderedDocument document, string fileName, bool showDialog)
        {
            string title = WebUtility.HtmlEncode(document.Title);
            string pages = string.Join("<hr/>", document.Pages.Select(page =>
                "<pre>" + WebUtility.HtmlEncode(string.Join("\n", page.Lines.Select(line => line.Text))) + "</pre>"));
            File.WriteAllText(fileName, "<html><head><meta charset=\"utf-8\"/><title>" + title + "</title></head><body>" + pages + "</body></html>", Encoding.UTF8);
        }
    }
}

namespace PerpetuumSoft.Reporting.Export.Excel
{
    /// <summary>
    /// How pages are written (kept).
    /// </summary>
    public enum ExportMode
    {
        /// <summary>All pages in one sheet.</summary>
        SinglePage,
    }

    /// <summary>
    /// Excel export settings; writes plain text.
    /// </summary>
    public class ExcelExportFilter : ExportFilter
    {
        /// <summary>Creates a filter.</summary>
        public ExcelExportFilter()
        {
        }

        /// <summary>Creates a filter owned by a container.</summary>
        public ExcelExportFilter(IContainer container)
            : base(container)
        {
        }

        /// <summary>Layout accuracy (kept).</summary>
        public float Accuracy { get; set; }

        /// <summary>Page mode (kept).</summary>
        public ExportMode ExportMode { get; set; }

        /// <summary>Keep appearance (kept).</summary>
        public bool KeepAppearance { get; set; }

        /// <summary>No page breaks (kept).</summary>
        public bool WithoutPageBreaks { get; set; }
    }
}

namespace PerpetuumSoft.Reporting.Export.ExcelXml
{
    /// <summary>
    /// Excel XML export settings; writes plain text.
    /// </summary>
    public class ExcelXmlExportFilter : ExportFilter
    {
        /// <summary>Creates a filter.</summary>
        public ExcelXmlExportFilter()
        {
        }

        /// <summary>Creates a filter owned by a container.</summary>
        public ExcelXmlExportFilter(IContainer container)
            : base(container)
        {
        }
    }
}

namespace PerpetuumSoft.Reporting.Export.Rtf
{
    /// <summary>
    /// RTF export settings; writes plain text.
    /// </summary>
    public class RtfExportFilter : ExportFilter
    {
        /// <summary>Creates a filter.</summary>
        public RtfExportFilter()
        {
        }

        /// <summary>Creates a filter owned by a container.</summary>
        public RtfExportFilter(IContainer container)
            : base(container)
        {
        }
    }
}

namespace PerpetuumSoft.Reporting.Export.Graph
{
    /// <summary>
    /// TIFF export settings; writes plain text.
    /// </summary>
    public class TiffExportFilter : ExportFilter
    {
        /// <summary>Creates a filter.</summary>
        public TiffExportFilter()
        {
        }

        /// <summary>Creates a filter owned by a container.</summary>
        public TiffExportFilter(IContainer container)
            : base(container)
        {
        }

        /// <summary>Image resolution (kept).</summary>
        public int ImageResolution { get; set; }
    }
}

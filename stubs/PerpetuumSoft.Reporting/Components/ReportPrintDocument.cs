// Stand-in for the PerpetuumSoft reporting engine: ReportPrintDocument, a PrintDocument that prints
// the pages of a report source's rendered document as text (a monospaced font sized so the widest
// line fits the page width), honouring a page range set in PrinterSettings.

using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using PerpetuumSoft.Reporting.Document;

namespace PerpetuumSoft.Reporting.Components
{
    using RenderedDocument = global::PerpetuumSoft.Reporting.Document.Document;

    /// <summary>
    /// Prints a report source's pages.
    /// </summary>
    public class ReportPrintDocument : PrintDocument
    {
        private RenderedDocument printed;
        private int pageIndex;
        private int lastPage;

        #region Properties

        /// <summary>
        /// The report to print (its Document, rendered first when it has none).
        /// </summary>
        public IReportSource Source { get; set; }

        /// <summary>
        /// A document to print instead of the source's (e.g. one loaded in a viewer).
        /// </summary>
        public RenderedDocument Document { get; set; }

        #endregion

        #region Printing

        /// <inheritdoc/>
        protected override void OnBeginPrint(PrintEventArgs e)
        {
            this.printed = this.Document ?? this.Source?.Document ?? this.Source?.RenderDocument();
            if (this.printed == null)
            {
                throw new InvalidOperationException("There is no report to print.");
            }

            this.DocumentName = this.printed.Title;
            this.pageIndex = 0;
            this.lastPage = this.printed.Pages.Count - 1;
            if (this.PrinterSettings.PrintRange == PrintRange.SomePages)
            {
                this.pageIndex = Math.Max(0, this.PrinterSettings.FromPage - 1);
                this.lastPage = Math.Min(this.lastPage, Math.Max(this.pageIndex, this.PrinterSettings.ToPage - 1));
            }

            base.OnBeginPrint(e);
        }

        /// <inheritdoc/>
        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            Page page = this.printed.Pages[this.pageIndex];
            RectangleF bounds = e.MarginBounds;

            // Mono's printer graphics (shared by all pages) places and sizes text in points whatever
            // its page unit: scale the 1/100 inch coordinates to points.
            if (Type.GetType("Mono.Runtime") != null)
            {
                e.Graphics.ResetTransform();
                e.Graphics.ScaleTransform(0.72f, 0.72f);
            }

            int widest = Math.Max(40, this.printed.Lines.Select(line => line.Text.Length).DefaultIfEmpty(0).Max());

            // 10 pt unless the widest line needs smaller (a monospaced character is about 0.6 em wide;
            // the bounds are in 1/100 inch, a point is 1/72 inch).
            float size = Math.Max(4f, Math.Min(10f, bounds.Width * 0.72f / (0.6f * widest)));
            using (Font font = new Font(FontFamily.GenericMonospace, size))
            {
                float y = bounds.Top;
                float height = font.GetHeight(e.Graphics);
                foreach (Line line in page.Lines)
                {
                    e.Graphics.DrawString(line.Text, font, Brushes.Black, bounds.Left, y);
                    y += height;
                }

                string footer = string.Format("Page {0} of {1}", this.pageIndex + 1, this.printed.Pages.Count);
                e.Graphics.DrawString(footer, font, Brushes.Black, bounds.Left, bounds.Bottom - height);
            }

            this.pageIndex++;
            e.HasMorePages = this.pageIndex <= this.lastPage;
        }

        #endregion
    }
}

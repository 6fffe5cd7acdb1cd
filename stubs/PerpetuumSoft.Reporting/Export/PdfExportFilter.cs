// Stand-in for the PerpetuumSoft reporting engine: PdfExportFilter. It writes a real PDF (1.4) of
// a rendered document by hand: one PDF page (A4) per report page, the lines in the standard
// Courier font (sized so the widest line fits), a "Page n of m" footer in Helvetica. The settings
// the designer code gives (passwords, compression, images, fonts) are kept and not applied.

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using PerpetuumSoft.Reporting.Document;

namespace PerpetuumSoft.Reporting.Export.Pdf
{
    using RenderedDocument = global::PerpetuumSoft.Reporting.Document.Document;

    /// <summary>
    /// Writes a rendered document as a PDF file.
    /// </summary>
    public class PdfExportFilter : ExportFilter
    {
        #region Constants

        private const float PageWidth = 595f;
        private const float PageHeight = 842f;
        private const float Margin = 40f;

        #endregion

        #region Constructors

        /// <summary>Creates a filter.</summary>
        public PdfExportFilter()
        {
        }

        /// <summary>Creates a filter owned by a container.</summary>
        public PdfExportFilter(IContainer container)
            : base(container)
        {
        }

        #endregion

        #region Settings (kept, not applied)

        /// <summary>Owner password (kept).</summary>
        public string ChangePermissionsPassword { get; set; }

        /// <summary>User password (kept).</summary>
        public string UserPassword { get; set; }

        /// <summary>Compress streams (kept; streams are written uncompressed).</summary>
        public bool Compress { get; set; }

        /// <summary>Image quality (kept).</summary>
        public int ImageQuality { get; set; }

        /// <summary>Image resolution (kept).</summary>
        public int ImageResolution { get; set; }

        /// <summary>Keep image resolution and quality (kept).</summary>
        public bool KeepOriginalImageResolutionAndQuality { get; set; }

        /// <summary>Embed fonts (kept; the standard fonts need none).</summary>
        public bool EmbedFonts { get; set; }

        /// <summary>Embed private characters (kept).</summary>
        public bool EmbedPrivateCharacters { get; set; }

        #endregion

        #region Export

        /// <summary>
        /// Writes the document as a PDF file; <paramref name="showDialog"/> is ignored.
        /// </summary>
        public override void Export(RenderedDocument document, string fileName, bool showDialog)
        {
            int widest = Math.Max(40, document.Lines.Select(line => line.Text.Length).DefaultIfEmpty(0).Max());
            float size = Math.Max(4f, Math.Min(10f, (PageWidth - 2 * Margin) / (0.6f * widest)));
            float leading = size * 1.2f;

            List<string> objects = new List<string>();
            int pageCount = document.Pages.Count;

            // Objects 1-4: catalog, page tree, fonts, info; then a page and its content per page.
            string kids = string.Join(" ", Enumerable.Range(0, pageCount).Select(i => (5 + 2 * i) + " 0 R"));
            objects.Add("<< /Type /Catalog /Pages 2 0 R >>");
            objects.Add("<< /Type /Pages /Kids [" + kids + "] /Count " + pageCount + " >>");
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Courier /Encoding /WinAnsiEncoding >>");
            objects.Add("<< /Title " + Literal(document.Title) + " /Producer (PerpetuumSoft.Reporting stand-in) >>");
            for (int i = 0; i < pageCount; i++)
            {
                StringBuilder content = new StringBuilder();
                content.AppendFormat(CultureInfo.InvariantCulture, "BT /F1 {0:0.##} Tf {1:0.##} TL {2:0.##} {3:0.##} Td\n", size, leading, Margin, PageHeight - Margin - size);
                foreach (Line line in document.Pages[i].Lines)
                {
                    content.Append(Literal(line.Text)).Append(" Tj T*\n");
                }

                content.Append("ET\n");
                content.AppendFormat(CultureInfo.InvariantCulture, "BT /F2 8 Tf {0:0.##} {1:0.##} Td {2} Tj ET\n", Margin, Margin / 2, Literal(string.Format("Page {0} of {1}", i + 1, pageCount)));
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R /F2 " + (5 + 2 * pageCount) + " 0 R >> >> /Contents " + (6 + 2 * i) + " 0 R >>");
                objects.Add("<< /Length " + Latin1(content.ToString()).Length + " >>\nstream\n" + content + "endstream");
            }

            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");

            using (MemoryStream pdf = new MemoryStream())
            {
                List<long> offsets = new List<long>();
                Write(pdf, "%PDF-1.4\n%\u00e2\u00e3\u00cf\u00d3\n");
                for (int i = 0; i < objects.Count; i++)
                {
                    offsets.Add(pdf.Position);
                    Write(pdf, (i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
                }

                long xref = pdf.Position;
                StringBuilder table = new StringBuilder();
                table.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
                foreach (long offset in offsets)
                {
                    table.Append(offset.ToString("D10", CultureInfo.InvariantCulture)).Append(" 00000 n \n");
                }

                table.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R /Info 4 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
                Write(pdf, table.ToString());
                File.WriteAllBytes(fileName, pdf.ToArray());
            }
        }

        /// <summary>
        /// A PDF literal string: (text) with \, ( and ) escaped; characters outside Latin-1 become '?'.
        /// </summary>
        private static string Literal(string text)
        {
            StringBuilder literal = new StringBuilder("(");
            foreach (char c in text ?? "")
            {
                if (c == '\\' || c == '(' || c == ')')
                {
                    literal.Append('\\').Append(c);
                }
                else
                {
                    literal.Append(c < 32 ? ' ' : c > 255 ? '?' : c);
                }
            }

            return literal.Append(')').ToString();
        }

        private static byte[] Latin1(string text)
        {
            return text.Select(c => (byte)(c > 255 ? '?' : c)).ToArray();
        }

        private static void Write(Stream stream, string text)
        {
            byte[] bytes = Latin1(text);
            stream.Write(bytes, 0, bytes.Length);
        }

        #endregion
    }
}

// Stand-in for the PerpetuumSoft reporting engine: ReportViewer, a control that shows a report
// source's rendered pages as text lines in a list (the current page, or all pages in
// ContinuousPage mode) with a "Page n of m" status line. It keeps the named actions (Actions[name]:
// Bind/Unbind/Run) for navigation, zoom, refresh, print, PDF export, text load/save, find and
// template edit. A click on a cell of a hyperlink column raises ViewObjectClick and the owning
// manager's HyperlinkClick with the cell's value; ClickHyperlink(row, column) does the same from code.

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PerpetuumSoft.Reporting.Components;
using PerpetuumSoft.Reporting.Document;
using PerpetuumSoft.Reporting.Export.Pdf;

namespace PerpetuumSoft.Reporting.View
{
    using RenderedDocument = global::PerpetuumSoft.Reporting.Document.Document;

    /// <summary>
    /// How the pages are laid out and zoomed.
    /// </summary>
    public enum ViewMode
    {
        /// <summary>The current page at the Zoom value.</summary>
        Normal,

        /// <summary>All pages one after the other at the Zoom value.</summary>
        ContinuousPage,

        /// <summary>The current page zoomed to the width of the view.</summary>
        FitToWidth,

        /// <summary>The current page zoomed to fit the view.</summary>
        WholeReport,

        /// <summary>The current page as printed, at the Zoom value.</summary>
        Print,
    }

    /// <summary>
    /// What a mouse click in the view does.
    /// </summary>
    public enum MouseMode
    {
        /// <summary>A click on a cell is a view-object click (hyperlinks).</summary>
        Select,

        /// <summary>Clicks do nothing (the view is scrolled).</summary>
        Pan,

        /// <summary>Left click zooms in, right click zooms out.</summary>
        DynamicZoom,

        /// <summary>A click zooms in twofold.</summary>
        ZoomRectangle,
    }

    /// <summary>
    /// Handles ReportViewer.ViewObjectClick.
    /// </summary>
    public delegate void ReportViewEventHandler(object sender, ReportViewEventArgs args);

    /// <summary>
    /// A clicked cell of the report.
    /// </summary>
    public class ReportViewEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the arguments for a clicked cell.
        /// </summary>
        public ReportViewEventArgs(string column, string value, bool isHyperlink)
        {
            this.Column = column;
            this.Value = value;
            this.IsHyperlink = isHyperlink;
        }

        /// <summary>The column of the clicked cell.</summary>
        public string Column { get; }

        /// <summary>The value of the clicked cell.</summary>
        public string Value { get; }

        /// <summary>True when the column is a hyperlink column.</summary>
        public bool IsHyperlink { get; }

        /// <summary>Set by a handler to stop the hyperlink click.</summary>
        public bool Handled { get; set; }
    }

    /// <summary>
    /// Shows a report source's pages and runs the viewer actions.
    /// </summary>
    public class ReportViewer : UserControl
    {
        #region Fields

        private const float BaseFontSize = 9f;

        private readonly ToolStrip toolStrip;
        private readonly ListBox pageList;
        private readonly Label pageStatus;
        private readonly ViewerActionCollection actions;
        private readonly List<int> history = new List<int>();
        private int historyPosition;
        private IReportSource source;
        private RenderedDocument document;
        private int pageIndex;
        private ViewMode viewMode = ViewMode.Normal;
        private float zoom = 1f;
        private bool showToolBar = true;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates an empty viewer.
        /// </summary>
        public ReportViewer()
        {
            this.pageList = new ListBox
            {
                Name = "pageList",
                Dock = DockStyle.Fill,
                HorizontalScrollbar = true,
                IntegralHeight = false,
                Font = new Font(FontFamily.GenericMonospace, BaseFontSize),
            };
            this.pageList.MouseClick += this.OnPageListMouseClick;
            this.pageStatus = new Label { Name = "pageStatus", Dock = DockStyle.Bottom, Height = 18 };
            this.toolStrip = new ToolStrip { Name = "toolStrip", Dock = DockStyle.Top };

            this.actions = new ViewerActionCollection(new Dictionary<string, Action>
            {
                { "Print", this.PrintReport },
                { "Load", () => this.AskFile(new OpenFileDialog(), "Text files (*.txt)|*.txt|All files (*.*)|*.*", this.LoadDocument) },
                { "Save", () => this.AskFile(new SaveFileDialog { DefaultExt = "txt" }, "Text files (*.txt)|*.txt", this.SaveDocument) },
                { "Export", () => this.AskFile(new SaveFileDialog { DefaultExt = "pdf" }, "PDF files (*.pdf)|*.pdf", this.ExportPdf) },
                { "Find", this.AskFind },
                { "RefreshReport", this.RefreshReport },
                { "EditReport", this.EditReport },
                { "Pan", () => this.MouseMode = MouseMode.Pan },
                { "DynamicZoom", () => this.MouseMode = MouseMode.DynamicZoom },
                { "ZoomRectangle", () => this.MouseMode = MouseMode.ZoomRectangle },
                { "ZoomIn", () => this.Zoom = this.zoom * 1.25f },
                { "ZoomOut", () => this.Zoom = this.zoom / 1.25f },
                { "ActualSize", () => this.Zoom = 1f },
                { "WholePage", () => this.ViewMode = ViewMode.WholeReport },
                { "PageWidth", () => this.ViewMode = ViewMode.FitToWidth },
                { "SinglePage", () => this.ViewMode = ViewMode.Normal },
                { "ContinuedPage", () => this.ViewMode = ViewMode.ContinuousPage },
                { "FirstPage", () => this.PageIndex = 0 },
                { "PrevPage", () => this.PageIndex = this.pageIndex - 1 },
                { "NextPage", () => this.PageIndex = this.pageIndex + 1 },
                { "LastPage", () => this.PageIndex = this.PageCount - 1 },
                { "Backwards", () => this.MoveInHistory(-1) },
                { "Forward", () => this.MoveInHistory(1) },
            });

            foreach (string name in new[] { "Print", "Export", "FirstPage", "PrevPage", "NextPage", "LastPage", "ZoomIn", "ZoomOut", "Find", "RefreshReport" })
            {
                ViewerAction action = this.actions[name];
                this.toolStrip.Items.Add(new ToolStripButton(name, null, (sender, e) => action.RunReportingErrors()) { Name = name });
            }

            this.Controls.Add(this.pageList);
            this.Controls.Add(this.pageStatus);
            this.Controls.Add(this.toolStrip);
            this.ShowDocument();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The report shown; setting it shows the source's current Document (RefreshReport renders).
        /// </summary>
        public IReportSource Source
        {
            get
            {
                return this.source;
            }

            set
            {
                this.source = value;
                this.SetDocument(value?.Document);
            }
        }

        /// <summary>
        /// The document shown (the source's last rendering, or a loaded one), or null.
        /// </summary>
        public RenderedDocument Document
        {
            get { return this.document; }
        }

        /// <summary>
        /// Number of pages shown (0 with no document).
        /// </summary>
        public int PageCount
        {
            get { return this.document?.Pages.Count ?? 0; }
        }

        /// <summary>
        /// The current page (0-based); setting it moves there and records it in the page history.
        /// </summary>
        public int PageIndex
        {
            get
            {
                return this.pageIndex;
            }

            set
            {
                int page = Math.Max(0, Math.Min(value, this.PageCount - 1));
                if (page == this.pageIndex)
                {
                    return;
                }

                this.pageIndex = page;
                this.history.RemoveRange(this.historyPosition + 1, this.history.Count - this.historyPosition - 1);
                this.history.Add(page);
                this.historyPosition = this.history.Count - 1;
                this.ShowDocument();
            }
        }

        /// <summary>
        /// The lines of the current page (empty with no document).
        /// </summary>
        public IList<Line> CurrentPageLines
        {
            get { return this.PageCount == 0 ? new List<Line>() : this.document.Pages[this.pageIndex].Lines; }
        }

        /// <summary>
        /// Page layout and zoom mode.
        /// </summary>
        public ViewMode ViewMode
        {
            get
            {
                return this.viewMode;
            }

            set
            {
                this.viewMode = value;
                this.ShowDocument();
            }
        }

        /// <summary>
        /// Zoom factor (1 = actual size, kept between 0.25 and 4); setting it leaves the fit modes.
        /// </summary>
        public float Zoom
        {
            get
            {
                return this.zoom;
            }

            set
            {
                this.zoom = Math.Max(0.25f, Math.Min(4f, value));
                if (this.viewMode == ViewMode.FitToWidth || this.viewMode == ViewMode.WholeReport)
                {
                    this.viewMode = ViewMode.Normal;
                }

                this.ShowDocument();
            }
        }

        /// <summary>
        /// What a mouse click does (set by the Pan, DynamicZoom and ZoomRectangle actions).
        /// </summary>
        public MouseMode MouseMode { get; set; }

        /// <summary>
        /// Shows the viewer's own small toolbar.
        /// </summary>
        public bool ShowToolBar
        {
            get
            {
                return this.showToolBar;
            }

            set
            {
                this.showToolBar = value;
                this.toolStrip.Visible = value;
            }
        }

        /// <summary>
        /// Splash window type (kept, not shown).
        /// </summary>
        public Type SplashForm { get; set; }

        /// <summary>
        /// Registration key (kept, not checked).
        /// </summary>
        public string StringRegKey { get; set; }

        /// <summary>
        /// The named actions: Print, Load, Save, Export, Find, RefreshReport, EditReport, Pan,
        /// DynamicZoom, ZoomIn, ZoomOut, ZoomRectangle, WholePage, PageWidth, ActualSize, SinglePage,
        /// ContinuedPage, FirstPage, PrevPage, NextPage, LastPage, Backwards, Forward.
        /// </summary>
        public ViewerActionCollection Actions
        {
            get { return this.actions; }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised when a cell of the report is clicked.
        /// </summary>
        public event ReportViewEventHandler ViewObjectClick;

        #endregion

        #region Methods

        /// <summary>
        /// Renders the source again and shows it.
        /// </summary>
        public void RefreshReport()
        {
            int page = this.pageIndex;
            this.SetDocument(this.source?.RenderDocument());
            this.pageIndex = Math.Max(0, Math.Min(page, this.PageCount - 1));
            this.ResetHistory();
            this.ShowDocument();
        }

        /// <summary>
        /// Sets the context menu of the page view (null removes it).
        /// </summary>
        public void SetContextMenu(ContextMenu menu)
        {
            this.pageList.ContextMenu = menu;
        }

        /// <summary>
        /// Clicks a cell: <paramref name="row"/> is the index in Document.Rows (data rows over all
        /// pages), <paramref name="column"/> the data column name. Raises ViewObjectClick and, for a
        /// hyperlink column, the manager's HyperlinkClick; returns true when HyperlinkClick was raised.
        /// </summary>
        public bool ClickHyperlink(int row, string column)
        {
            Line line = this.document?.Rows[row] ?? throw new InvalidOperationException("No report is shown.");
            Cell cell = line[column] ?? throw new ArgumentException("The row has no column " + column + ".", nameof(column));
            return this.ClickCell(cell);
        }

        /// <summary>
        /// Prints the shown document on the default printer.
        /// </summary>
        public void PrintReport()
        {
            using (ReportPrintDocument print = new ReportPrintDocument { Source = this.source, Document = this.document })
            {
                print.Print();
            }
        }

        /// <summary>
        /// Writes the shown document as a PDF file.
        /// </summary>
        public void ExportPdf(string fileName)
        {
            new PdfExportFilter().Export(this.RequireDocument(), fileName, false);
        }

        /// <summary>
        /// Writes the shown document as text.
        /// </summary>
        public void SaveDocument(string fileName)
        {
            this.RequireDocument().Save(fileName);
        }

        /// <summary>
        /// Shows a document read from a text file written by SaveDocument.
        /// </summary>
        public void LoadDocument(string fileName)
        {
            this.SetDocument(RenderedDocument.Load(fileName));
        }

        /// <summary>
        /// Moves to the first page (from the current one, wrapping) that holds the text; returns false when none does.
        /// </summary>
        public bool FindText(string text)
        {
            int page = this.document?.FindPage(text, this.pageIndex) ?? -1;
            if (page < 0)
            {
                return false;
            }

            this.PageIndex = page;
            Line found = this.CurrentPageLines.First(line => line.Text.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
            this.pageList.SelectedItem = found;
            return true;
        }

        /// <summary>
        /// Opens the template editor of the source; the report is rendered again when it closes.
        /// </summary>
        public void EditReport()
        {
            ReportSlot slot = this.source as ReportSlot ?? throw new InvalidOperationException("The report has no template to edit.");
            Form editor = slot.DesignTemplate();
            editor.FormClosed += (sender, e) => this.RefreshReport();
        }

        private RenderedDocument RequireDocument()
        {
            return this.document ?? throw new InvalidOperationException("No report is shown.");
        }

        private void SetDocument(RenderedDocument value)
        {
            this.document = value;
            this.pageIndex = 0;
            this.ResetHistory();
            this.ShowDocument();
        }

        private void ResetHistory()
        {
            this.history.Clear();
            this.history.Add(this.pageIndex);
            this.historyPosition = 0;
        }

        private void MoveInHistory(int step)
        {
            int position = this.historyPosition + step;
            if (position >= 0 && position < this.history.Count)
            {
                this.historyPosition = position;
                this.pageIndex = Math.Min(this.history[position], this.PageCount - 1);
                this.ShowDocument();
            }
        }

        private bool ClickCell(Cell cell)
        {
            ReportViewEventArgs args = new ReportViewEventArgs(cell.Column, cell.Value, cell.Hyperlink);
            this.ViewObjectClick?.Invoke(this, args);
            ReportManager manager = (this.source as ReportSlot)?.Manager;
            if (args.Handled || !cell.Hyperlink || manager == null)
            {
                return false;
            }

            manager.OnHyperlinkClick(cell.Value);
            return true;
        }

        /// <summary>
        /// Fills the list with the lines to show and sets the font for the zoom.
        /// </summary>
        private void ShowDocument()
        {
            this.pageList.BeginUpdate();
            this.pageList.Items.Clear();
            int top = 0;
            if (this.PageCount > 0)
            {
                List<Line> shown = new List<Line>();
                for (int i = 0; i < this.PageCount; i++)
                {
                    if (this.viewMode != ViewMode.ContinuousPage && i != this.pageIndex)
                    {
                        continue;
                    }

                    if (i == this.pageIndex)
                    {
                        top = shown.Count;
                    }

                    if (this.viewMode == ViewMode.ContinuousPage && i > 0)
                    {
                        shown.Add(new Line(string.Format("---------- page {0} ----------", i + 1)));
                    }

                    shown.AddRange(this.document.Pages[i].Lines);
                }

                this.pageList.Items.AddRange(shown.Cast<object>().ToArray());
                this.FitZoom(this.document.Pages[this.pageIndex].Lines);
            }

            if (Math.Abs(this.pageList.Font.Size - BaseFontSize * this.zoom) > 0.01f)
            {
                Font old = this.pageList.Font;
                this.pageList.Font = new Font(FontFamily.GenericMonospace, BaseFontSize * this.zoom);
                old.Dispose();
            }
            this.pageList.EndUpdate();
            if (this.pageList.Items.Count > 0)
            {
                this.pageList.TopIndex = top;
            }

            this.pageStatus.Text = this.PageCount == 0 ? "" : string.Format("Page {0} of {1}", this.pageIndex + 1, this.PageCount);
        }

        /// <summary>
        /// In FitToWidth and WholeReport modes, sets the zoom so the page fits the view.
        /// </summary>
        private void FitZoom(IList<Line> lines)
        {
            Size view = this.pageList.ClientSize;
            if ((this.viewMode != ViewMode.FitToWidth && this.viewMode != ViewMode.WholeReport) || view.Width <= 0 || view.Height <= 0)
            {
                return;
            }

            SizeF character = this.CharacterSize(BaseFontSize);
            int widest = Math.Max(1, lines.Select(line => line.Text.Length).DefaultIfEmpty(1).Max());
            float fit = view.Width / (widest * character.Width);
            if (this.viewMode == ViewMode.WholeReport)
            {
                fit = Math.Min(fit, view.Height / (Math.Max(1, lines.Count) * character.Height));
            }

            this.zoom = Math.Max(0.25f, Math.Min(4f, fit));
        }

        private SizeF CharacterSize(float fontSize)
        {
            using (Font font = new Font(FontFamily.GenericMonospace, fontSize))
            {
                Size size = TextRenderer.MeasureText(new string('M', 20), font);
                return new SizeF(Math.Max(1f, size.Width / 20f), Math.Max(1f, size.Height));
            }
        }

        private void OnPageListMouseClick(object sender, MouseEventArgs e)
        {
            switch (this.MouseMode)
            {
                case MouseMode.DynamicZoom:
                    this.Zoom = e.Button == MouseButtons.Right ? this.zoom / 1.25f : this.zoom * 1.25f;
                    return;
                case MouseMode.ZoomRectangle:
                    this.Zoom = this.zoom * 2f;
                    return;
                case MouseMode.Pan:
                    return;
            }

            int index = this.pageList.IndexFromPoint(e.Location);
            Line line = index >= 0 && index < this.pageList.Items.Count ? this.pageList.Items[index] as Line : null;
            Cell cell = line != null && !line.IsHeader ? line.CellAt((int)(e.X / this.CharacterSize(this.pageList.Font.Size).Width)) : null;
            if (cell != null)
            {
                this.ClickCell(cell);
            }
        }

        private void AskFile(FileDialog dialog, string filter, Action<string> use)
        {
            using (dialog)
            {
                dialog.Filter = filter;
                dialog.FileName = this.document?.Title ?? "";
                if (dialog.ShowDialog(this.FindForm()) == DialogResult.OK)
                {
                    use(dialog.FileName);
                }
            }
        }

        private void AskFind()
        {
            using (Form box = new Form { Text = "Find", Size = new Size(320, 110), FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent })
            {
                TextBox text = new TextBox { Name = "findText", Location = new Point(10, 10), Width = 285 };
                Button ok = new Button { Name = "okButton", Text = "Find", DialogResult = DialogResult.OK, Location = new Point(140, 40) };
                Button cancel = new Button { Name = "cancelButton", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(220, 40) };
                box.Controls.AddRange(new Control[] { text, ok, cancel });
                box.AcceptButton = ok;
                box.CancelButton = cancel;
                if (box.ShowDialog(this.FindForm()) == DialogResult.OK && !this.FindText(text.Text))
                {
                    MessageBox.Show("\"" + text.Text + "\" was not found.", "Find");
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// A named viewer action: runs on Run() or when a bound ActionBind raises Execute.
    /// </summary>
    public class ViewerAction
    {
        private readonly Action run;
        private readonly List<global::PerpetuumSoft.Reporting.Windows.Forms.ActionBind> binds = new List<global::PerpetuumSoft.Reporting.Windows.Forms.ActionBind>();

        internal ViewerAction(string name, Action run)
        {
            this.Name = name;
            this.run = run;
        }

        /// <summary>
        /// The action name.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Runs the action when the bind raises Execute.
        /// </summary>
        public void Bind(global::PerpetuumSoft.Reporting.Windows.Forms.ActionBind bind)
        {
            if (bind != null)
            {
                bind.Execute += this.OnExecute;
                this.binds.Add(bind);
            }
        }

        /// <summary>
        /// Detaches every bind.
        /// </summary>
        public void Unbind()
        {
            foreach (global::PerpetuumSoft.Reporting.Windows.Forms.ActionBind bind in this.binds)
            {
                bind.Execute -= this.OnExecute;
            }

            this.binds.Clear();
        }

        /// <summary>
        /// Runs the action (errors are thrown to the caller).
        /// </summary>
        public void Run()
        {
            this.run();
        }

        /// <summary>
        /// Runs the action and shows an error in a message box (used for clicks).
        /// </summary>
        internal void RunReportingErrors()
        {
            try
            {
                this.Run();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void OnExecute(object sender, EventArgs e)
        {
            this.RunReportingErrors();
        }
    }

    /// <summary>
    /// The viewer's actions by name.
    /// </summary>
    public class ViewerActionCollection : IEnumerable<ViewerAction>
    {
        private readonly Dictionary<string, ViewerAction> actions = new Dictionary<string, ViewerAction>();

        internal ViewerActionCollection(Dictionary<string, Action> actions)
        {
            foreach (KeyValuePair<string, Action> action in actions)
            {
                this.actions.Add(action.Key, new ViewerAction(action.Key, action.Value));
            }
        }

        /// <summary>
        /// The action of the given name; throws KeyNotFoundException for an unknown name.
        /// </summary>
        public ViewerAction this[string name]
        {
            get
            {
                if (!this.actions.TryGetValue(name, out ViewerAction action))
                {
                    throw new KeyNotFoundException("The viewer has no action '" + name + "'.");
                }

                return action;
            }
        }

        /// <inheritdoc/>
        public IEnumerator<ViewerAction> GetEnumerator()
        {
            return this.actions.Values.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}

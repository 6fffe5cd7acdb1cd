// Stand-in for the PerpetuumSoft reporting engine: report slots. A slot holds one template (a file,
// or XML text held inline), renders it with its manager's data sources (the manager whose Reports
// collection holds the slot) and keeps the rendered document as the source a viewer shows.

using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace PerpetuumSoft.Reporting.Components
{
    using RenderedDocument = global::PerpetuumSoft.Reporting.Document.Document;
    using TemplateDocument = global::PerpetuumSoft.Reporting.DOM.Document;

    /// <summary>
    /// Something a viewer can show: a rendered document and the way to render it again.
    /// </summary>
    public interface IReportSource
    {
        /// <summary>
        /// The last rendered document, or null before the first rendering.
        /// </summary>
        RenderedDocument Document { get; }

        /// <summary>
        /// Renders the report and returns (and keeps) the document.
        /// </summary>
        RenderedDocument RenderDocument();
    }

    /// <summary>
    /// Base of the report slots.
    /// </summary>
    public abstract class ReportSlot : Component, IReportSource
    {
        #region Constructors

        /// <summary>
        /// Creates a slot.
        /// </summary>
        protected ReportSlot()
        {
        }

        /// <summary>
        /// Creates a slot owned by a container.
        /// </summary>
        protected ReportSlot(IContainer container)
        {
            container.Add(this);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Name of the report (the title when the template has none).
        /// </summary>
        public string ReportName { get; set; }

        /// <summary>
        /// Script base type (kept; no scripts are run).
        /// </summary>
        public Type ReportScriptType { get; set; }

        /// <summary>
        /// Style sheet (kept, not used).
        /// </summary>
        public object StyleSheet { get; set; }

        /// <summary>
        /// The manager whose Reports collection holds this slot, or null.
        /// </summary>
        public ReportManager Manager { get; internal set; }

        /// <summary>
        /// The last rendered document, or null.
        /// </summary>
        public RenderedDocument Document { get; private set; }

        /// <summary>
        /// Title used when the template has none.
        /// </summary>
        protected virtual string DefaultTitle
        {
            get { return this.ReportName ?? ""; }
        }

        /// <summary>
        /// The template's XML text (read and written by the template editor).
        /// </summary>
        protected abstract string TemplateText { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Renders the template with the manager's data sources; the result is also kept as Document.
        /// </summary>
        public RenderedDocument RenderDocument()
        {
            TemplateDocument template = TemplateDocument.Parse(this.TemplateText);
            this.Document = Renderer.Render(template, this.Manager, this.DefaultTitle);
            return this.Document;
        }

        /// <summary>
        /// Opens the plain template editor (a window with the XML and Save/Close buttons) and returns it.
        /// </summary>
        public Form DesignTemplate()
        {
            // A file template is titled by its path (its ReportName is often a placeholder).
            string title = (this as FileReportSlot)?.FilePath ?? this.DefaultTitle;
            TemplateEditor editor = new TemplateEditor(title, this.TemplateText, text => this.TemplateText = text);
            editor.Show(this.Manager?.OwnerForm);
            return editor;
        }

        #endregion
    }

    /// <summary>
    /// A slot whose template is a file.
    /// </summary>
    public class FileReportSlot : ReportSlot
    {
        /// <summary>
        /// Creates a slot.
        /// </summary>
        public FileReportSlot()
        {
        }

        /// <summary>
        /// Creates a slot owned by a container.
        /// </summary>
        public FileReportSlot(IContainer container)
            : base(container)
        {
        }

        /// <summary>
        /// Path of the template file.
        /// </summary>
        public string FilePath { get; set; }

        /// <inheritdoc/>
        protected override string DefaultTitle
        {
            get { return string.IsNullOrEmpty(this.ReportName) ? Path.GetFileNameWithoutExtension(this.FilePath ?? "") : this.ReportName; }
        }

        /// <inheritdoc/>
        protected override string TemplateText
        {
            get { return File.ReadAllText(this.FilePath); }
            set { File.WriteAllText(this.FilePath, value); }
        }
    }

    /// <summary>
    /// A slot whose template is XML text held in DocumentStream.
    /// </summary>
    public class InlineReportSlot : ReportSlot
    {
        /// <summary>
        /// Creates a slot.
        /// </summary>
        public InlineReportSlot()
        {
        }

        /// <summary>
        /// Creates a slot owned by a container.
        /// </summary>
        public InlineReportSlot(IContainer container)
            : base(container)
        {
        }

        /// <summary>
        /// The template XML.
        /// </summary>
        public string DocumentStream { get; set; }

        /// <inheritdoc/>
        protected override string TemplateText
        {
            get { return this.DocumentStream; }
            set { this.DocumentStream = value; }
        }

        /// <summary>
        /// Reads the template from DocumentStream.
        /// </summary>
        public TemplateDocument LoadReport()
        {
            return TemplateDocument.Parse(this.DocumentStream);
        }

        /// <summary>
        /// Writes a template back to DocumentStream.
        /// </summary>
        public void SaveReport(TemplateDocument document)
        {
            this.DocumentStream = document.ToXml();
        }
    }

    /// <summary>
    /// The plain template editor: the template XML in a text box, with Save and Close.
    /// </summary>
    internal class TemplateEditor : Form
    {
        public TemplateEditor(string title, string text, Action<string> save)
        {
            this.Text = "Template - " + title;
            this.Size = new System.Drawing.Size(700, 500);
            TextBox textBox = new TextBox
            {
                Name = "templateText",
                Multiline = true,
                ScrollBars = ScrollBars.Both,
                WordWrap = false,
                Dock = DockStyle.Fill,
                Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9f),
                Text = (text ?? "").Replace("\r\n", "\n").Replace("\n", "\r\n"),
            };
            Button saveButton = new Button { Name = "saveButton", Text = "Save", Dock = DockStyle.Right };
            Button closeButton = new Button { Name = "closeButton", Text = "Close", Dock = DockStyle.Right };
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.Add(saveButton);
            buttons.Controls.Add(closeButton);
            saveButton.Click += (sender, e) => save(textBox.Text);
            closeButton.Click += (sender, e) => this.Close();
            this.Controls.Add(textBox);
            this.Controls.Add(buttons);
        }
    }
}

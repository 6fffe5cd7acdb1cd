// Stand-in for the PerpetuumSoft reporting engine: the template object model (DOM). A template is
// plain XML:
//   <Report Title="Purchase orders">
//     <DataSources><SqlDataSource Name="DataSource1" SelectQuery="..." ConnectionString="..."/></DataSources>
//     <Parameters><Parameter Name="startRow" DefaultValue="0"/></Parameters>
//     <Columns><Column Name="Number" Title="Order No." Hyperlink="true"/></Columns>
//   </Report>
// Every section is optional. Columns name the columns to print (none = all columns); with
// <Columns All="true"> every column prints and the listed ones only give titles and hyperlinks.
// A column with Hyperlink="true" raises ReportManager.HyperlinkClick when clicked in the viewer.

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using PerpetuumSoft.Reporting.Data;

namespace PerpetuumSoft.Reporting.DOM
{
    /// <summary>
    /// A report template: title, data sources, parameters and the columns to print.
    /// </summary>
    public class Document
    {
        #region Properties

        /// <summary>
        /// The report title (first line of the rendered report).
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// The data sources declared in the template.
        /// </summary>
        public List<DocumentDataSource> DataSources { get; } = new List<DocumentDataSource>();

        /// <summary>
        /// The template parameters; GetReportParameter lets the owner set their values.
        /// </summary>
        public ParameterCollection Parameters { get; } = new ParameterCollection();

        /// <summary>
        /// The columns to print, in order; empty means all columns of each table.
        /// </summary>
        public List<DocumentColumn> Columns { get; } = new List<DocumentColumn>();

        /// <summary>
        /// True to print every column, the listed Columns only giving titles and hyperlinks.
        /// </summary>
        public bool AllColumns { get; set; }

        #endregion

        #region Load and save

        /// <summary>
        /// Reads a template from its XML text; empty text gives an empty template.
        /// </summary>
        public static Document Parse(string xml)
        {
            Document document = new Document();
            if (string.IsNullOrWhiteSpace(xml))
            {
                return document;
            }

            XElement root = XDocument.Parse(xml).Root;
            if (root == null || root.Name.LocalName != "Report")
            {
                throw new InvalidDataException("A report template must have a <Report> root element.");
            }

            document.Title = (string)root.Attribute("Title");
            foreach (XElement element in Children(root, "DataSources"))
            {
                // SqlDataSource is the only kind of source; other elements are kept by name only.
                DocumentDataSource source = element.Name.LocalName == "SqlDataSource"
                    ? new SqlDataSource
                    {
                        SelectQuery = (string)element.Attribute("SelectQuery"),
                        ConnectionString = (string)element.Attribute("ConnectionString"),
                    }
                    : new DocumentDataSource();
                source.Name = (string)element.Attribute("Name");
                document.DataSources.Add(source);
            }

            foreach (XElement element in Children(root, "Parameters"))
            {
                document.Parameters.Add(new Parameter
                {
                    Name = (string)element.Attribute("Name"),
                    DefaultValue = (string)element.Attribute("DefaultValue"),
                });
            }

            document.AllColumns = string.Equals((string)root.Element("Columns")?.Attribute("All"), "true", StringComparison.OrdinalIgnoreCase);
            foreach (XElement element in Children(root, "Columns"))
            {
                document.Columns.Add(new DocumentColumn
                {
                    Name = (string)element.Attribute("Name"),
                    Title = (string)element.Attribute("Title"),
                    Hyperlink = string.Equals((string)element.Attribute("Hyperlink"), "true", StringComparison.OrdinalIgnoreCase),
                });
            }

            return document;
        }

        /// <summary>
        /// Reads a template file.
        /// </summary>
        public static Document Load(string path)
        {
            return Parse(File.ReadAllText(path));
        }

        /// <summary>
        /// Writes the template as XML text (empty sections are left out).
        /// </summary>
        public string ToXml()
        {
            XElement root = new XElement("Report", new XAttribute("Title", this.Title ?? ""));
            if (this.DataSources.Count > 0)
            {
                root.Add(new XElement("DataSources", this.DataSources.Select(source =>
                {
                    SqlDataSource sql = source as SqlDataSource;
                    XElement element = new XElement(sql != null ? "SqlDataSource" : "DataSource", Attr("Name", source.Name));
                    if (sql != null)
                    {
                        element.Add(Attr("SelectQuery", sql.SelectQuery), Attr("ConnectionString", sql.ConnectionString));
                    }

                    return element;
                })));
            }

            if (this.Parameters.Count > 0)
            {
                root.Add(new XElement("Parameters", this.Parameters.Select(p =>
                    new XElement("Parameter", Attr("Name", p.Name), Attr("DefaultValue", p.DefaultValue)))));
            }

            if (this.Columns.Count > 0 || this.AllColumns)
            {
                root.Add(new XElement("Columns", this.AllColumns ? new XAttribute("All", "true") : null, this.Columns.Select(c =>
                    new XElement("Column", Attr("Name", c.Name), Attr("Title", c.Title), c.Hyperlink ? new XAttribute("Hyperlink", "true") : null))));
            }

            return root.ToString();
        }

        private static IEnumerable<XElement> Children(XElement root, string section)
        {
            XElement element = root.Element(section);
            return element == null ? Enumerable.Empty<XElement>() : element.Elements();
        }

        private static XAttribute Attr(string name, string value)
        {
            return value == null ? null : new XAttribute(name, value);
        }

        #endregion
    }

    /// <summary>
    /// A data source entry of a template.
    /// </summary>
    public class DocumentDataSource
    {
        /// <summary>
        /// The name of the source.
        /// </summary>
        public string Name { get; set; }
    }

    /// <summary>
    /// A template parameter.
    /// </summary>
    public class Parameter
    {
        /// <summary>
        /// The parameter name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The default value written in the template.
        /// </summary>
        public string DefaultValue { get; set; }

        /// <summary>
        /// The value used when rendering; null means DefaultValue.
        /// </summary>
        public object Value { get; set; }
    }

    /// <summary>
    /// The parameters of a template, indexable by position or by name.
    /// </summary>
    public class ParameterCollection : Collection<Parameter>
    {
        /// <summary>
        /// The parameter of the given name; throws KeyNotFoundException when the template has none.
        /// </summary>
        public Parameter this[string name]
        {
            get
            {
                Parameter parameter = this.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
                if (parameter == null)
                {
                    throw new KeyNotFoundException(string.Format("The report has no parameter '{0}'.", name));
                }

                return parameter;
            }
        }
    }

    /// <summary>
    /// A column to print: data column name, printed title, and whether a click on it is a hyperlink.
    /// </summary>
    public class DocumentColumn
    {
        /// <summary>
        /// The data column name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The printed heading; null means Name.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// True when a click on the column's cells raises ReportManager.HyperlinkClick.
        /// </summary>
        public bool Hyperlink { get; set; }
    }
}

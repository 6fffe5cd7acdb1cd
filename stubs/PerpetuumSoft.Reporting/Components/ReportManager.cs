// Stand-in for the PerpetuumSoft reporting engine: ReportManager, the component that holds the
// data sources bound by name (a DataSet, a DataTable or any object) and the report slots that
// render with them. It raises GetReportParameter before a slot renders (so the owner can set the
// template's parameter values) and HyperlinkClick when a hyperlink cell is clicked in a viewer.

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using PerpetuumSoft.Reporting.DOM;

namespace PerpetuumSoft.Reporting.Components
{
    /// <summary>
    /// Holds the bound data sources and the report slots.
    /// </summary>
    public class ReportManager : Component
    {
        #region Constructors

        /// <summary>
        /// Creates a manager.
        /// </summary>
        public ReportManager()
        {
            this.Reports = new ReportSlotCollection(this);
        }

        /// <summary>
        /// Creates a manager owned by a container.
        /// </summary>
        public ReportManager(IContainer container)
            : this()
        {
            container.Add(this);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The data sources rendered by the slots, by name.
        /// </summary>
        public ObjectPointerCollection DataSources { get; set; } = new ObjectPointerCollection(new string[0], new object[0]);

        /// <summary>
        /// The report slots of this manager; a slot added here renders with this manager's sources.
        /// </summary>
        public ReportSlotCollection Reports { get; }

        /// <summary>
        /// The form that owns windows opened for the reports (the template editor).
        /// </summary>
        public Form OwnerForm { get; set; }

        /// <summary>
        /// Script base type (kept; no scripts are run).
        /// </summary>
        public Type ReportScriptType { get; set; }

        /// <summary>
        /// Registration key (kept, not checked).
        /// </summary>
        public string StringRegKey { get; set; }

        #endregion

        #region Events

        /// <summary>
        /// Raised when a hyperlink cell is clicked in a viewer showing one of this manager's slots.
        /// </summary>
        public event HyperlinkEventHandler HyperlinkClick;

        /// <summary>
        /// Raised before a slot renders, with the template's parameters.
        /// </summary>
        public event GetReportParameterEventHandler GetReportParameter;

        /// <summary>
        /// Raises HyperlinkClick; returns the handler's Handled flag.
        /// </summary>
        public bool OnHyperlinkClick(string hyperlink)
        {
            HyperlinkEventArgs args = new HyperlinkEventArgs(hyperlink);
            this.HyperlinkClick?.Invoke(this, args);
            return args.Handled;
        }

        /// <summary>
        /// Raises GetReportParameter.
        /// </summary>
        public void OnGetReportParameter(ParameterCollection parameters)
        {
            this.GetReportParameter?.Invoke(this, new GetReportParameterEventArgs(parameters));
        }

        #endregion
    }

    /// <summary>
    /// Named data sources, in the order added.
    /// </summary>
    public class ObjectPointerCollection : IEnumerable<KeyValuePair<string, object>>
    {
        private readonly List<KeyValuePair<string, object>> items = new List<KeyValuePair<string, object>>();

        /// <summary>
        /// Creates the collection from parallel arrays of names and objects.
        /// </summary>
        public ObjectPointerCollection(string[] names, object[] values)
        {
            for (int i = 0; i < names.Length; i++)
            {
                this.Add(names[i], values[i]);
            }
        }

        /// <summary>
        /// Number of sources.
        /// </summary>
        public int Count
        {
            get { return this.items.Count; }
        }

        /// <summary>
        /// The object bound under the name, or null.
        /// </summary>
        public object this[string name]
        {
            get { return this.items.FirstOrDefault(item => item.Key == name).Value; }
        }

        /// <summary>
        /// Binds an object under a name (replacing a source of the same name).
        /// </summary>
        public void Add(string name, object value)
        {
            int index = this.items.FindIndex(item => item.Key == name);
            if (index >= 0)
            {
                this.items[index] = new KeyValuePair<string, object>(name, value);
            }
            else
            {
                this.items.Add(new KeyValuePair<string, object>(name, value));
            }
        }

        /// <summary>
        /// Removes all sources.
        /// </summary>
        public void Clear()
        {
            this.items.Clear();
        }

        /// <inheritdoc/>
        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }

    /// <summary>
    /// The report slots of a manager; adding a slot ties it to the manager.
    /// </summary>
    public class ReportSlotCollection : Collection<ReportSlot>
    {
        private readonly ReportManager owner;

        internal ReportSlotCollection(ReportManager owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Adds several slots.
        /// </summary>
        public void AddRange(ReportSlot[] slots)
        {
            foreach (ReportSlot slot in slots)
            {
                this.Add(slot);
            }
        }

        /// <inheritdoc/>
        protected override void InsertItem(int index, ReportSlot item)
        {
            base.InsertItem(index, item);
            item.Manager = this.owner;
        }
    }

    #region Event arguments

    /// <summary>
    /// Handles ReportManager.HyperlinkClick.
    /// </summary>
    public delegate void HyperlinkEventHandler(object sender, HyperlinkEventArgs e);

    /// <summary>
    /// A clicked hyperlink: the value of the clicked cell.
    /// </summary>
    public class HyperlinkEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the arguments for a hyperlink value.
        /// </summary>
        public HyperlinkEventArgs(string hyperlink)
        {
            this.Hyperlink = hyperlink;
        }

        /// <summary>
        /// The hyperlink (the clicked cell's value).
        /// </summary>
        public string Hyperlink { get; }

        /// <summary>
        /// Set by a handler that dealt with the click.
        /// </summary>
        public bool Handled { get; set; }
    }

    /// <summary>
    /// Handles ReportManager.GetReportParameter.
    /// </summary>
    public delegate void GetReportParameterEventHandler(object sender, GetReportParameterEventArgs e);

    /// <summary>
    /// The parameters of the template about to render; a handler sets their Value.
    /// </summary>
    public class GetReportParameterEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the arguments for a template's parameters.
        /// </summary>
        public GetReportParameterEventArgs(ParameterCollection parameters)
        {
            this.Parameters = parameters;
        }

        /// <summary>
        /// The template's parameters (by position or name).
        /// </summary>
        public ParameterCollection Parameters { get; }
    }

    #endregion
}

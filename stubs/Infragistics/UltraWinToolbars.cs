// Stand-in for the Infragistics Windows Forms controls: the toolbars manager of
// Infragistics.Win.UltraWinToolbars. The manager shows its toolbars' tools as Windows Forms Buttons
// (Name = tool key, Text = caption) in a top dock area of DockWithinContainer and raises ToolClick.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    #region Enums and events

    /// <summary>Side of the container a dock area sits on.</summary>
    public enum DockedPosition { Left, Right, Top, Bottom }

    /// <summary>How a tool shows its image and caption (kept only).</summary>
    public enum ToolDisplayStyle { Default, ImageOnlyOnToolbars, TextOnlyAlways, ImageAndText }

    /// <summary>Handler of UltraToolbarsManager.ToolClick.</summary>
    public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);

    /// <summary>Data of a tool click: the clicked tool (the toolbar's or the menu's instance).</summary>
    public class ToolClickEventArgs : EventArgs
    {
        /// <summary>Creates the data.</summary>
        public ToolClickEventArgs(ToolBase tool)
        {
            this.Tool = tool;
        }

        /// <summary>The clicked tool.</summary>
        public ToolBase Tool { get; }
    }

    #endregion

    #region Shared properties

    /// <summary>The small appearance of a tool.</summary>
    public class ToolAppearances
    {
        private readonly SharedProps owner;
        private Appearance appearance;

        internal ToolAppearances(SharedProps owner)
        {
            this.owner = owner;
        }

        /// <summary>The appearance (its Image picks the button image).</summary>
        public Appearance Appearance
        {
            get => this.appearance;
            set => this.owner.Set(ref this.appearance, value);
        }
    }

    /// <summary>Properties shared by every instance of a tool key (held by the manager's root tool).</summary>
    public class SharedProps
    {
        private string caption;
        private bool visible = true;

        internal SharedProps()
        {
            this.AppearancesSmall = new ToolAppearances(this);
        }

        /// <summary>Raised when the caption, visibility or appearance changes.</summary>
        internal event EventHandler Changed;

        /// <summary>The caption (the shown button's Text).</summary>
        public string Caption
        {
            get => this.caption;
            set => this.Set(ref this.caption, value);
        }

        /// <summary>Whether the tool is shown.</summary>
        public bool Visible
        {
            get => this.visible;
            set => this.Set(ref this.visible, value);
        }

        /// <summary>The small appearance.</summary>
        public ToolAppearances AppearancesSmall { get; }

        /// <summary>Display style (kept only).</summary>
        public ToolDisplayStyle DisplayStyle { get; set; }

        internal void Set<T>(ref T field, T value)
        {
            field = value;
            this.Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    #endregion

    #region Tools

    /// <summary>A tool: a key and shared properties.</summary>
    public abstract class ToolBase
    {
        private readonly SharedProps ownProps = new SharedProps();

        /// <summary>Creates a tool with a key.</summary>
        protected ToolBase(string key)
        {
            this.Key = key;
        }

        /// <summary>The collection the tool was added to.</summary>
        internal ToolsCollection Collection { get; set; }

        /// <summary>The tool's key.</summary>
        public string Key { get; }

        /// <summary>The manager the tool belongs to (through its toolbar, its menu or the manager's Tools).</summary>
        public UltraToolbarsManager ToolbarsManager => this.Collection?.Manager;

        /// <summary>The shared properties: those of the manager's root tool with this key, else the tool's own.</summary>
        public SharedProps SharedProps => this.ToolbarsManager?.Tools.Find(this.Key)?.ownProps ?? this.ownProps;

        /// <summary>Same as SharedProps.</summary>
        public SharedProps SharedPropsInternal => this.SharedProps;
    }

    /// <summary>A button tool.</summary>
    public class ButtonTool : ToolBase
    {
        /// <summary>Creates a button tool.</summary>
        public ButtonTool(string key)
            : base(key)
        {
        }
    }

    /// <summary>A tool that opens a menu of other tools.</summary>
    public class PopupMenuTool : ToolBase
    {
        /// <summary>Creates a popup menu tool.</summary>
        public PopupMenuTool(string key)
            : base(key)
        {
            this.Tools = new ToolsCollection(this);
        }

        /// <summary>The menu's tools.</summary>
        public ToolsCollection Tools { get; }
    }

    /// <summary>An ordered list of tools, owned by a manager, a toolbar or a popup menu tool.</summary>
    public class ToolsCollection : IEnumerable<ToolBase>
    {
        private readonly List<ToolBase> items = new List<ToolBase>();
        private readonly object owner;

        internal ToolsCollection(object owner)
        {
            this.owner = owner;
        }

        /// <summary>The manager the owner belongs to.</summary>
        internal UltraToolbarsManager Manager =>
            this.owner as UltraToolbarsManager ?? (this.owner as UltraToolbar)?.ToolbarsManager ?? (this.owner as ToolBase)?.ToolbarsManager;

        public int Count => this.items.Count;
        public ToolBase this[int index] => this.items[index];

        /// <summary>The tool with a key; throws KeyNotFoundException when there is none.</summary>
        public ToolBase this[string key] => this.Find(key) ?? throw new KeyNotFoundException("No tool with key '" + key + "'.");
        public ToolBase GetItem(int index) => this.items[index];

        /// <summary>Adds tools at the end.</summary>
        public void AddRange(ToolBase[] tools)
        {
            foreach (ToolBase tool in tools)
            {
                tool.Collection = this;
                this.items.Add(tool);
            }

            this.Manager?.OnToolsChanged();
        }

        internal ToolBase Find(string key) => this.items.FirstOrDefault(t => t.Key == key);
        public IEnumerator<ToolBase> GetEnumerator() => this.items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();
    }

    #endregion

    #region Toolbars

    /// <summary>Toolbar options (kept only).</summary>
    public class ToolbarSettings
    {
        public DefaultableBoolean AllowCustomize { get; set; }
        public DefaultableBoolean AllowDockBottom { get; set; }
        public DefaultableBoolean AllowDockLeft { get; set; }
        public DefaultableBoolean AllowDockRight { get; set; }
        public DefaultableBoolean AllowDockTop { get; set; }
        public DefaultableBoolean AllowFloating { get; set; }
        public DefaultableBoolean AllowHiding { get; set; }
    }

    /// <summary>A toolbar: an ordered list of tool instances.</summary>
    public class UltraToolbar
    {
        /// <summary>Creates a toolbar with a key.</summary>
        public UltraToolbar(string key)
        {
            this.Key = key;
            this.NonInheritedTools = new ToolsCollection(this);
        }

        /// <summary>The toolbar's key.</summary>
        public string Key { get; }

        /// <summary>The toolbar's caption.</summary>
        public string Text { get; set; }

        public int DockedColumn { get; set; }
        public int DockedRow { get; set; }
        public Point FloatingLocation { get; set; }
        public Size FloatingSize { get; set; }

        /// <summary>Options (kept only).</summary>
        public ToolbarSettings Settings { get; } = new ToolbarSettings();

        /// <summary>The toolbar's tools.</summary>
        public ToolsCollection NonInheritedTools { get; }

        /// <summary>The toolbar's tools (the same list as NonInheritedTools).</summary>
        public ToolsCollection Tools => this.NonInheritedTools;

        /// <summary>The manager the toolbar was added to.</summary>
        public UltraToolbarsManager ToolbarsManager { get; internal set; }
    }

    /// <summary>The toolbars of a manager.</summary>
    public class UltraToolbarsCollection : IEnumerable<UltraToolbar>
    {
        private readonly List<UltraToolbar> items = new List<UltraToolbar>();
        private readonly UltraToolbarsManager owner;

        internal UltraToolbarsCollection(UltraToolbarsManager owner)
        {
            this.owner = owner;
        }

        public int Count => this.items.Count;
        public UltraToolbar this[int index] => this.items[index];

        /// <summary>Adds toolbars.</summary>
        public void AddRange(UltraToolbar[] toolbars)
        {
            foreach (UltraToolbar toolbar in toolbars)
            {
                toolbar.ToolbarsManager = this.owner;
                this.items.Add(toolbar);
            }

            this.owner.OnToolsChanged();
        }

        public IEnumerator<UltraToolbar> GetEnumerator() => this.items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();
    }

    #endregion

    #region Dock area

    /// <summary>
    /// A strip docked on one side of the container. The manager's top area holds its tool buttons,
    /// wrapping them into rows and growing to fit the shown ones.
    /// </summary>
    public class UltraToolbarsDockArea : FlowLayoutPanel
    {
        private DockedPosition dockedPosition;
        private UltraToolbarsManager toolbarsManager;

        /// <summary>Creates an empty dock area.</summary>
        public UltraToolbarsDockArea()
        {
            this.Margin = Padding.Empty;
            this.Padding = Padding.Empty;
        }

        /// <summary>The side it docks to (sets Dock).</summary>
        public DockedPosition DockedPosition
        {
            get => this.dockedPosition;
            set
            {
                this.dockedPosition = value;
                this.Dock = value == DockedPosition.Left ? DockStyle.Left
                    : value == DockedPosition.Right ? DockStyle.Right
                    : value == DockedPosition.Top ? DockStyle.Top : DockStyle.Bottom;
            }
        }

        /// <summary>The manager whose tools this area may show.</summary>
        public UltraToolbarsManager ToolbarsManager
        {
            get => this.toolbarsManager;
            set
            {
                this.toolbarsManager = value;
                value?.RegisterDockArea(this);
            }
        }

        /// <summary>Lays out the buttons, then fits a top area's height to the shown ones.</summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int bottom = this.Controls.Cast<Control>()
                .Where(c => c.Tag is ToolBase tool && tool.SharedProps.Visible)
                .Select(c => c.Bottom + c.Margin.Bottom).DefaultIfEmpty(0).Max();
            if (this.dockedPosition == DockedPosition.Top && bottom > 0 && this.Height != bottom)
            {
                this.Height = bottom;
            }
        }
    }

    #endregion

    #region Manager

    /// <summary>
    /// Holds the toolbars and the root tools (whose SharedProps all instances of a key share). Once
    /// initialised (EndInit, or any change outside BeginInit/EndInit) it shows the toolbars' tools as
    /// Buttons in its top dock area in DockWithinContainer (made if missing); a click raises ToolClick.
    /// </summary>
    public class UltraToolbarsManager : Component, ISupportInitialize
    {
        private readonly List<UltraToolbarsDockArea> dockAreas = new List<UltraToolbarsDockArea>();
        private readonly List<Action> unhooks = new List<Action>();
        private ContainerControl dockWithinContainer;
        private ContextMenuStrip popupMenu;
        private bool initializing;

        /// <summary>Creates the manager in a components container.</summary>
        public UltraToolbarsManager(IContainer container)
        {
            container?.Add(this);
            this.Toolbars = new UltraToolbarsCollection(this);
            this.Tools = new ToolsCollection(this);
        }

        /// <summary>Raised when a shown tool button (or popup menu item) is clicked.</summary>
        public event ToolClickEventHandler ToolClick;

        #region Properties

        public int DesignerFlags { get; set; }
        public Type DockWithinContainerBaseType { get; set; }
        public int ShowFullMenusDelay { get; set; }

        /// <summary>Images for the tools (Appearance.Image is an index or key into it).</summary>
        public ImageList ImageListSmall { get; set; }

        /// <summary>The toolbars.</summary>
        public UltraToolbarsCollection Toolbars { get; }

        /// <summary>The root tools.</summary>
        public ToolsCollection Tools { get; }

        /// <summary>The form or user control the toolbars show in.</summary>
        public ContainerControl DockWithinContainer
        {
            get => this.dockWithinContainer;
            set
            {
                this.dockWithinContainer = value;
                this.OnToolsChanged();
            }
        }

        #endregion

        #region Initialisation

        /// <summary>Defers showing the tools until EndInit.</summary>
        public void BeginInit() => this.initializing = true;

        /// <summary>Shows the tools.</summary>
        public void EndInit()
        {
            this.initializing = false;
            this.ShowTools();
        }

        internal void RegisterDockArea(UltraToolbarsDockArea area)
        {
            if (!this.dockAreas.Contains(area))
            {
                this.dockAreas.Add(area);
            }
        }

        internal void OnToolsChanged()
        {
            if (!this.initializing)
            {
                this.ShowTools();
            }
        }

        #endregion

        #region Buttons

        /// <summary>Raises ToolClick.</summary>
        protected virtual void OnToolClick(ToolClickEventArgs e) => this.ToolClick?.Invoke(this, e);

        /// <summary>(Re)builds the buttons of every toolbar in the top dock area.</summary>
        private void ShowTools()
        {
            if (this.dockWithinContainer == null)
            {
                return;
            }

            this.unhooks.ForEach(unhook => unhook());
            this.unhooks.Clear();
            UltraToolbarsDockArea host = this.GetTopDockArea();
            host.SuspendLayout();
            foreach (Control old in host.Controls.Cast<Control>().Where(c => c.Tag is ToolBase).ToList())
            {
                host.Controls.Remove(old);
                old.Dispose();
            }

            foreach (ToolBase tool in this.Toolbars.SelectMany(t => t.Tools))
            {
                host.Controls.Add(this.CreateButton(tool));
            }

            host.ResumeLayout(true);
        }

        /// <summary>The registered top dock area (preferably one in the container), else a new one.</summary>
        private UltraToolbarsDockArea GetTopDockArea()
        {
            List<UltraToolbarsDockArea> tops = this.dockAreas.Where(a => a.DockedPosition == DockedPosition.Top && !a.IsDisposed).ToList();
            UltraToolbarsDockArea area = tops.FirstOrDefault(a => a.Parent == this.dockWithinContainer) ?? tops.FirstOrDefault();
            if (area == null)
            {
                area = new UltraToolbarsDockArea { Name = "_Toolbars_Dock_Area_Top", DockedPosition = DockedPosition.Top, ToolbarsManager = this };
                this.dockWithinContainer.Controls.Add(area);
                // Last in the collection is docked first, so it takes the top edge.
                area.SendToBack();
            }

            return area;
        }

        private Button CreateButton(ToolBase tool)
        {
            Button button = new Button
            {
                Name = tool.Key,
                Tag = tool,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Margin = new Padding(1),
                TextImageRelation = TextImageRelation.ImageBeforeText,
                UseVisualStyleBackColor = true
            };
            button.Click += (s, e) => this.OnButtonClick(button, tool);
            SharedProps props = tool.SharedProps;
            EventHandler changed = (s, e) => this.UpdateButton(button, tool);
            props.Changed += changed;
            this.unhooks.Add(() => props.Changed -= changed);
            this.UpdateButton(button, tool);
            return button;
        }

        private void UpdateButton(Button button, ToolBase tool)
        {
            SharedProps props = tool.SharedProps;
            button.Text = props.Caption ?? tool.Key;
            button.Image = this.GetImage(props.AppearancesSmall.Appearance?.Image);
            button.Visible = props.Visible;
            button.Parent?.PerformLayout();
        }

        private Image GetImage(object image)
        {
            ImageList list = this.ImageListSmall;
            if (image is Image || list == null)
            {
                return image as Image;
            }

            if (image is int index)
            {
                return index >= 0 && index < list.Images.Count ? list.Images[index] : null;
            }

            return image is string key && list.Images.ContainsKey(key) ? list.Images[key] : null;
        }

        private void OnButtonClick(Button button, ToolBase tool)
        {
            if (!(tool is PopupMenuTool popup))
            {
                this.OnToolClick(new ToolClickEventArgs(tool));
                return;
            }

            // The menu lists the visible tools of the root popup tool of the same key.
            ToolsCollection tools = (this.Tools.Find(popup.Key) as PopupMenuTool)?.Tools;
            // Made in the manager's container (if any), so it is disposed with it.
            this.popupMenu = this.popupMenu ?? (this.Container != null ? new ContextMenuStrip(this.Container) : new ContextMenuStrip());
            this.popupMenu.Items.Clear();
            foreach (ToolBase sub in (tools != null && tools.Count > 0 ? tools : popup.Tools).Where(t => t.SharedProps.Visible))
            {
                ToolStripMenuItem item = new ToolStripMenuItem(sub.SharedProps.Caption ?? sub.Key) { Name = sub.Key };
                item.Click += (s, e) => this.OnToolClick(new ToolClickEventArgs(sub));
                this.popupMenu.Items.Add(item);
            }

            if (this.popupMenu.Items.Count > 0)
            {
                this.popupMenu.Show(button, new Point(0, button.Height));
            }
        }

        #endregion
    }

    #endregion
}

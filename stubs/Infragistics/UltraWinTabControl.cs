// Stand-in for the Infragistics Windows Forms controls: the tab control of
// Infragistics.Win.UltraWinTabControl, as the Windows Forms TabControl with one TabPage per tab.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabControl
{
    /// <summary>Drawing style of the tab control (kept only).</summary>
    public enum UltraTabControlStyle { Default, Office2007Ribbon }

    /// <summary>The page of one tab; it shows its child controls while its tab is selected.</summary>
    public class UltraTabPageControl : TabPage
    {
    }

    /// <summary>The page for controls shared by all tabs; it is not shown (as a tab or otherwise).</summary>
    public class UltraTabSharedControlsPage : UltraTabPageControl
    {
    }

    /// <summary>One tab: a key, the header text and the page it shows.</summary>
    public class UltraTab
    {
        private string text;
        private UltraTabPageControl tabPage;

        /// <summary>The tab's key.</summary>
        public string Key { get; set; }

        /// <summary>The header text (the page's Text).</summary>
        public string Text
        {
            get => this.text;
            set
            {
                this.text = value;
                if (this.tabPage != null)
                {
                    this.tabPage.Text = value;
                }
            }
        }

        /// <summary>The page shown for this tab.</summary>
        public UltraTabPageControl TabPage
        {
            get => this.tabPage;
            set
            {
                this.tabPage = value;
                if (value != null && this.text != null)
                {
                    value.Text = this.text;
                }
            }
        }
    }

    /// <summary>The tabs of an UltraTabControl, in display order.</summary>
    public class UltraTabsCollection : IEnumerable<UltraTab>
    {
        private readonly List<UltraTab> items = new List<UltraTab>();
        private readonly UltraTabControl owner;

        internal UltraTabsCollection(UltraTabControl owner)
        {
            this.owner = owner;
        }

        public int Count => this.items.Count;
        public UltraTab this[int index] => this.items[index];

        /// <summary>The tab with a key, or null.</summary>
        public UltraTab this[string key] => this.items.FirstOrDefault(t => t.Key == key);

        /// <summary>Adds tabs; their pages become the control's tab pages, in this order.</summary>
        public void AddRange(UltraTab[] tabs)
        {
            this.items.AddRange(tabs);
            this.owner.SyncPages();
        }

        public IEnumerator<UltraTab> GetEnumerator() => this.items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();
    }

    /// <summary>
    /// A TabControl whose tab pages are the pages of its Tabs. Pages may be added to Controls before the
    /// tabs exist; once there are tabs, the tab pages are exactly the tabs' pages, in tab order.
    /// </summary>
    public class UltraTabControl : TabControl, ISupportInitialize
    {
        private UltraTabSharedControlsPage sharedControlsPage;

        /// <summary>Creates the control.</summary>
        public UltraTabControl()
        {
            this.Tabs = new UltraTabsCollection(this);
        }

        #region Properties

        /// <summary>The tabs.</summary>
        public UltraTabsCollection Tabs { get; }

        /// <summary>Drawing style (kept only).</summary>
        public UltraTabControlStyle Style { get; set; }

        /// <summary>The shared controls page; it is taken out of the tab pages.</summary>
        public UltraTabSharedControlsPage SharedControlsPage
        {
            get => this.sharedControlsPage;
            set
            {
                this.sharedControlsPage = value;
                this.SyncPages();
            }
        }

        #endregion

        /// <summary>Nothing is deferred during initialisation.</summary>
        public void BeginInit() { }

        /// <summary>Syncs the tab pages with the tabs.</summary>
        public void EndInit() => this.SyncPages();

        /// <summary>Makes the tab pages match the tabs (while there are none, only drops the shared page).</summary>
        internal void SyncPages()
        {
            List<TabPage> pages = this.TabPages.Cast<TabPage>().ToList();
            List<TabPage> wanted = this.Tabs.Count == 0
                ? pages.Where(p => p != this.sharedControlsPage).ToList()
                : this.Tabs.Where(t => t.TabPage != null).Select(t => (TabPage) t.TabPage).ToList();
            if (wanted.SequenceEqual(pages))
            {
                return;
            }

            this.SuspendLayout();
            this.TabPages.Clear();
            this.TabPages.AddRange(wanted.ToArray());
            this.ResumeLayout(true);
        }
    }
}

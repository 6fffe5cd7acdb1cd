/*
 * Checks the report menu that ReportBroker.List yields and the main window's tree built from it.
 * It covers the roots and their report counts, visibility under granted and view-only rights, and
 * that every listed report key creates a report. The List helper builds a business rule from a
 * bare session and the given access manager, so rights alone decide what the menu shows.
 */
using System.Linq;
using MELDADEX.APP.BO;
using MELDADEX.APP.Common;
using MELDADEX.POP.BO;
using MELDADEX.RMSPOP.Common;
using Xunit;

namespace MELDADEX.POP.RP.Tests
{
    /// <summary>
    /// The report menu as the main window builds it from ReportBroker.List.
    /// </summary>
    public class ReportMenuTests
    {
        private static MenuTreeItem[] List(ContextAccessManager access)
        {
            // Building the rule directly lets a test pass any access manager, including null.
            BusinessRule br = new BusinessRule(new SessionRMS(TestEnvironment.ConnectionString), access);
            return new ReportMgt(br).Broker.List();
        }

        [Fact]
        public void MainWindowShowsEveryRootWithItsReports()
        {
            BusinessRule br = TestEnvironment.CreateBusinessRule();
            using (frmMain main = new frmMain(br))
            {
                string[] roots = main.ReportTree.Nodes.Cast<System.Windows.Forms.TreeNode>().Select(n => n.Text).ToArray();
                Assert.Equal(new[] { "Orders", "Transfer In", "Transfer Out", "Item", "Configuration" }, roots);
                Assert.Equal(9, main.ReportTree.Nodes["ORDER"].Nodes.Count);
                Assert.Equal(new[] { "TransferOut_Out", "TransferOut_Details" },
                    main.ReportTree.Nodes["Transfer Out Details"].Nodes.Cast<System.Windows.Forms.TreeNode>().Select(n => n.Name).ToArray());
                Assert.Equal(6, main.ReportTree.Nodes["CONFIG"].Nodes.Count);
            }
        }

        [Fact]
        public void ViewOnlyOrMissingRightHidesOnlyThatReport()
        {
            MenuTreeItem[] all = List(TestEnvironment.CreateBusinessRule().AccessManager);
            Assert.True(all.All(i => i.Visible));

            // Granting RPT_INVPURCH_ORD_OVERDUE only as view-only hides the overdue report
            // ORDER_OD and nothing else.
            MenuTreeItem[] viewOnly = List(TestEnvironment.CreateBusinessRule("RPT_INVPURCH_ORD_OVERDUE").AccessManager);
            Assert.False(viewOnly.Single(i => i.Key == "ORDER_OD").Visible);
            Assert.Equal(all.Length - 1, viewOnly.Count(i => i.Visible));

            // With no rights at all the roots stay visible, but every report under them is hidden.
            MenuTreeItem[] none = List(new ContextAccessManager(new string[0], new string[0]));
            Assert.True(none.Where(i => i.Type == MenuTreeItemType.Root).All(i => i.Visible));
            Assert.True(none.Where(i => i.Type == MenuTreeItemType.Report).All(i => !i.Visible));
        }

        [Fact]
        public void NoAccessManagerGivesAnEmptyMenu()
        {
            // A null access manager yields no items at all, not even roots.
            Assert.Empty(List(null));
        }

        [Fact]
        public void EveryMenuReportKeyCreatesItsReport()
        {
            ReportMgt rm = new ReportMgt(TestEnvironment.CreateBusinessRule());
            foreach (MenuTreeItem item in rm.Broker.List().Where(i => i.Type == MenuTreeItemType.Report))
            {
                Assert.NotNull(rm.Broker.Create(item.Key));
            }
            // An unknown key gives null rather than an exception.
            Assert.Null(rm.Broker.Create("UNKNOWN"));
        }
    }
}

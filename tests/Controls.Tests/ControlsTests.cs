using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using AT.STO.UI.Win;
using C1.Win.C1FlexGrid;
using Jaldalin.Controls.Library;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Controls.Tests
{
    public class ControlsTests
    {
        private static string GridXml(ObvolorFlexGrid g)
        {
            using (StringWriter sw = new StringWriter())
            {
                g.WriteXml(sw);
                return sw.ToString();
            }
        }

        // The border picker's sides and the combo's tree are internal to the library.
        private static object Internal(object owner, string name)
        {
            return owner.GetType().GetProperty(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner, null);
        }

        [Fact]
        public void RoTableUpdateRefillsTheTableAndKeepsItsRoLink()
        {
            string oldXml;
            using (ObvolorFlexGrid old = new ObvolorFlexGrid())
            {
                old.ParseTableFromText("Pump\tFlow\nP-1\t10 gpm", GridLinePattern.Single);
                old.ROID = "000100000001";
                old.RODbId = 3;
                oldXml = GridXml(old);
            }
            List<string> result = ObvolorFlexGrid.ROTableUpdate(null, new ROFstInfoROTableUpdateEventArgs("Pump    Flow\r\nP-1    12 gpm\r\nP-2    7 gpm", oldXml));
            Assert.Equal("Pump\tFlow\r\nP-1\t12 gpm\r\nP-2\t7 gpm\r\n", result[0]);
            using (ObvolorFlexGrid g = new ObvolorFlexGrid())
            {
                using (StringReader sr = new StringReader(result[1]))
                    g.ReadXml(sr);
                Assert.Equal("000100000001", g.ROID);
                Assert.Equal(3, g.RODbId);
                Assert.True(g.IsRoTable);
                Assert.Equal(3, g.Rows.Count);
                Assert.Equal(2, g.Cols.Count);
                Assert.StartsWith(@"{\rtf1", (string)g[2, 1]);
                Assert.Contains("7 gpm", (string)g[2, 1]);
            }
        }

        [Fact]
        public void BorderPickerCombinesTheLinesOfTheSelectedCells()
        {
            using (ObvolorFlexGrid g = new ObvolorFlexGrid())
            using (BorderSelectionPanel panel = new BorderSelectionPanel())
            {
                g.ParseTableFromText("a\tb\nc\td", GridLinePattern.Single);
                g.MyBorders.HorizontalLines[0, 0] = GridLinePattern.Double;
                g.MyBorders.HorizontalLines[1, 0] = GridLinePattern.None;
                g.MyBorders.HorizontalLines[1, 1] = GridLinePattern.None;
                panel.InitializeBorder(g, new CellRange(0, 0, 1, 1));
                Assert.Equal((object)GridLinePattern.Mixed, Internal(panel, "TopBorder"));
                Assert.Equal((object)GridLinePattern.None, Internal(panel, "InsideHorizontalBorder"));
                Assert.Equal((object)GridLinePattern.Single, Internal(panel, "BottomBorder"));
                Assert.Equal((object)GridLinePattern.Single, Internal(panel, "InsideVerticalBorder"));
            }
        }

        [Fact]
        public void StepEditorShowsStepTextWithItsLinkThroughDisplayText()
        {
            using (StepRTB rtb = new StepRTB())
            {
                rtb.SetupRichText(@"Open \b valve\b0  \v <START]\v0 V-101\v #Link:ReferencedObject:<NewID> 000100000001 1[END>\v0  now", new VE_Font("Arial", 10, E_Style.None, 12));
                // The link's data is hidden: only its shown value stands in the text.
                Assert.Equal("Open valve V-101 now", rtb.Text.Trim());
            }
        }

        [Fact]
        public void DropDownTreeHandsTheChosenNodeToTheCombo()
        {
            using (obvolorTreeCombo combo = new obvolorTreeCombo())
            {
                object finished = null;
                combo.FinishEditing += delegate(object sender, DropDownValueChangedEventArgs e) { finished = e.Value; };
                TreeView tree = (TreeView)Internal(combo, "DropDownControl");
                DropDownNode set = new DropDownNode(2, "Working Draft");
                tree.Nodes.Add(new DropDownNode(1, "Approved"));
                tree.Nodes.Add(set);
                tree.SelectedNode = set;
                typeof(TreeView).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(tree, new object[] { new KeyEventArgs(Keys.Return) });
                Assert.Same(set, finished);
                Assert.Same(set, combo.Value);
            }
        }
    }
}

/*
 * Tests the split panel. Added panels become tabs of the first tab strip, and selection follows
 * both clicks and the SelectedPanel property. Closing a tab asks the host through a cancellable
 * ClosePanel event. Context-menu splits move a panel into a second strip, horizontally or
 * vertically, and emptying the second group merges the layout back to Single. The helpers locate
 * tabs by their areas and send mouse input through Ui so the control's own handlers run; the
 * strips are read from the fields jscTab0, jscTab1 and jscTab2.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using JsControlLibrary;
using JsControlLibrary.EventArgs;
using Xunit;

namespace JsDraw.Tests.Library
{
    public class SplitPanelTests
    {
        private static JscPanel NewPanel(string title)
        {
            JscPanel p = new JscPanel();
            p.Title = title;
            return p;
        }

        private static Point TabCentre(JscTab tab, int index)
        {
            Rectangle r = tab.GetTabAreas()[index];
            // Aims 10 pixels in from the tab's left edge, at half its height.
            return new Point(r.Left + 10, r.Top + r.Height / 2);
        }

        /// <summary>Drags a panel's tab past the 10-pixel threshold and drops it over a point of another control.</summary>
        private static void DragTab(JscTab from, JscPanel panel, Control over, Point at)
        {
            Point start = TabCentre(from, from.Panels.IndexOf(panel));
            // The drop point is given in the other control's coordinates and converted through
            // screen coordinates into the source strip's, because every mouse event goes to the
            // source.
            Point end = from.PointToClient(over.PointToScreen(at));
            // A buttonless move comes first, as a real pointer reaches the tab before pressing.
            Ui.Mouse(from, "Move", MouseButtons.None, start.X, start.Y, 0);
            Ui.Mouse(from, "Down", MouseButtons.Left, start.X, start.Y);
            // The 20-pixel move passes the threshold before the jump to the drop point.
            Ui.Mouse(from, "Move", MouseButtons.Left, start.X + 20, start.Y, 0);
            Ui.Mouse(from, "Move", MouseButtons.Left, end.X, end.Y, 0);
            Ui.Mouse(from, "Up", MouseButtons.Left, end.X, end.Y);
        }

        [Fact]
        public void PanelsBecomeTabsAndSelectionFollowsClicks()
        {
            JscSplitPanel split = new JscSplitPanel();
            using (Form f = Ui.Host(split))
            {
                JscPanel a = NewPanel("A"), b = NewPanel("B"), c = NewPanel("C");
                List<JscPanel> reported = new List<JscPanel>();
                split.PanelSelectedChanged += (s, e) => reported.Add(e.Panel);
                split.Panels.Add(a); split.Panels.Add(b); split.Panels.Add(c);

                JscTab tab0 = Ui.Field<JscTab>(split, "jscTab0");
                // Panels appear in the strip in the order they were added.
                Assert.Equal(new[] { a, b, c }, tab0.Panels.ToArray());

                split.SelectedPanel = c;
                Assert.Same(c, tab0.SelectedPanel);
                // Selecting a panel through the property also makes it visible.
                Assert.True(c.Visible);

                Point pt = TabCentre(tab0, 1);
                Ui.Click(tab0, pt.X, pt.Y);
                Assert.Same(b, tab0.SelectedPanel);
                // The event reports the clicked panel last, and the split's SelectedPanel follows
                // the strip.
                Assert.Same(b, reported[reported.Count - 1]);
                Assert.Same(b, split.SelectedPanel);
            }
        }

        [Fact]
        public void ClosingATabAsksTheHostWhichCanCancel()
        {
            JscSplitPanel split = new JscSplitPanel();
            using (Form f = Ui.Host(split))
            {
                JscPanel a = NewPanel("A"), b = NewPanel("B");
                split.Panels.Add(a); split.Panels.Add(b);
                JscTab tab0 = Ui.Field<JscTab>(split, "jscTab0");
                bool cancel = true;
                List<JscPanel> asked = new List<JscPanel>();
                // Records each request, then cancels or allows it depending on the current value
                // of cancel.
                split.ClosePanel += (s, e) => { asked.Add(e.Panel); e.Cancel = cancel; };

                Point pt = TabCentre(tab0, 0);
                // A right click picks the tab the menu acts on; the menu handler is then called
                // directly instead of opening the menu.
                Ui.Click(tab0, pt.X, pt.Y, MouseButtons.Right);
                Ui.Call(tab0, "menuClose_Click", tab0, System.EventArgs.Empty);
                Assert.Equal(new[] { a }, asked);
                // Cancelled: a was asked about, yet both panels remain.
                Assert.Equal(2, split.Panels.Count);

                cancel = false;
                Ui.Click(tab0, pt.X, pt.Y, MouseButtons.Right);
                Ui.Call(tab0, "menuClose_Click", tab0, System.EventArgs.Empty);
                // Allowed: a leaves both the split's collection and the strip.
                Assert.Equal(1, split.Panels.Count);
                Assert.False(split.Panels.Contains(a));
                Assert.Equal(1, tab0.Panels.Count);
            }
        }

        [Fact]
        public void SplittingMovesAPanelToTheSecondGroupAndAnEmptyGroupMergesBack()
        {
            JscSplitPanel split = new JscSplitPanel();
            using (Form f = Ui.Host(split))
            {
                JscPanel a = NewPanel("A"), b = NewPanel("B"), c = NewPanel("C");
                split.Panels.Add(a); split.Panels.Add(b); split.Panels.Add(c);
                JscTab tab0 = Ui.Field<JscTab>(split, "jscTab0");
                JscTab tab1 = Ui.Field<JscTab>(split, "jscTab1");
                JscTab tab2 = Ui.Field<JscTab>(split, "jscTab2");

                Point pt = TabCentre(tab0, 1);
                Ui.Click(tab0, pt.X, pt.Y, MouseButtons.Right);
                // A horizontal split on tab B moves B alone into jscTab1 and leaves A and C in
                // jscTab0.
                Ui.Call(tab0, "menuHorizontalSplit_Click", tab0, System.EventArgs.Empty);
                Assert.Equal(PanelLayout.Horizontal, split.PanelLayout);
                Assert.Equal(new[] { b }, tab1.Panels.ToArray());
                Assert.Equal(2, tab0.Panels.Count);

                // Vertical takes the second group over to the right-hand side.
                Ui.Click(tab0, pt.X, pt.Y, MouseButtons.Right);
                Ui.Call(tab0, "menuVerticalSplit_Click", tab0, System.EventArgs.Empty);
                Assert.Equal(PanelLayout.Virtical, split.PanelLayout);
                Assert.Equal(new[] { b }, tab2.Panels.ToArray());
                Assert.Equal(0, tab1.Panels.Count);

                // Closing the only panel of the second group merges the groups back.
                split.Panels.Remove(b);
                // Removing b through the collection rather than the menu also triggers the merge;
                // a and c keep their order.
                Assert.Equal(PanelLayout.Single, split.PanelLayout);
                Assert.Equal(new[] { a, c }, tab0.Panels.ToArray());
            }
        }

        [Fact]
        public void DraggingTheOnlyTabOfAGroupIntoTheOtherGroupMergesThem()
        {
            JscSplitPanel split = new JscSplitPanel();
            using (Form f = Ui.Host(split))
            {
                JscPanel a = NewPanel("A"), b = NewPanel("B"), c = NewPanel("C");
                split.Panels.Add(a); split.Panels.Add(b); split.Panels.Add(c);
                JscTab tab0 = Ui.Field<JscTab>(split, "jscTab0");
                JscTab tab1 = Ui.Field<JscTab>(split, "jscTab1");
                Point pt = TabCentre(tab0, 1);
                Ui.Click(tab0, pt.X, pt.Y, MouseButtons.Right);
                Ui.Call(tab0, "menuHorizontalSplit_Click", tab0, System.EventArgs.Empty);
                // The drop point is the middle of the second strip, in its own client coordinates.
                Point middle = new Point(tab1.Width / 2, tab1.Height / 2);

                DragTab(tab0, c, tab1, middle);
                // The dragged c is appended after b.
                Assert.Equal(new[] { b, c }, tab1.Panels.ToArray());

                // a is then the only panel of the first group; it lands after b and c.
                DragTab(tab0, a, tab1, middle);
                Assert.Equal(PanelLayout.Single, split.PanelLayout);
                // After the merge the remaining strip is jscTab0, holding all three panels.
                Assert.Equal(new[] { b, c, a }, tab0.Panels.ToArray());
            }
        }
    }
}

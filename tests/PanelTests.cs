/*
 * Drives the main window's docking panels through their docked, floating, collapsed and expanded
 * states, and checks the bounds each step keeps or restores. Main resets preferences before
 * returning the window, so each test starts from the default layout. State asserts both flags
 * together after each step.
 */
using System.Drawing;
using System.Windows.Forms;
using pelvavio.Controller;
using pelvavio.Windows.Forms;
using Xunit;

namespace pelvavio.Tests
{
    // The panels' eight strategies, their remembered layout and the birds-eye thumbnail.
    public class PanelTests
    {
        private static MainWindow Main()
        {
            ApplicationManager am = TestFiles.MainWindowBehindLicence();
            am.ResetPreferences(true);
            return (MainWindow)am.getMainWindow();
        }

        private static void State(DialogWindow panel, bool docked, bool collapsed)
        {
            Assert.Equal(docked, panel.IsDocked);
            Assert.Equal(collapsed, panel.IsCollapsed);
        }

        [Fact]
        public void RightPanelCollapsesAgainstItsEdgeAndFloatsAndDocksBack()
        {
            // The Edit List panel starts docked and expanded, and its docked bounds are kept to
            // compare against after the round trip.
            DialogWindow panel = Main().EditListWindow;
            Rectangle docked = panel.Bounds;
            State(panel, true, false);

            // Collapsing while docked shrinks the panel to CollapsedSize width but keeps its right
            // edge, so the strip stays against that side.
            panel.expandCollapseWindow();
            State(panel, true, true);
            Assert.Equal(panel.CollapsedSize.Width, panel.Width);
            Assert.Equal(docked.Right, panel.Right);

            // Undocking a collapsed panel moves it to FloatingLocation and remembers its docked
            // location.
            panel.dockUndockWindow();
            State(panel, false, true);
            Assert.Equal(panel.FloatingLocation, panel.Location);
            Assert.Equal(docked.Location, panel.DockedLocation);

            // Expanding while floating restores the full size, and docking again restores the
            // exact original bounds.
            panel.expandCollapseWindow();
            State(panel, false, false);
            Assert.Equal(docked.Size, panel.Size);

            panel.dockUndockWindow();
            State(panel, true, false);
            Assert.Equal(docked, panel.Bounds);
        }

        [Fact]
        public void LeftPanelDocksNoWiderThanAThirdOfTheMainWindow()
        {
            MainWindow main = Main();
            DialogWindow panel = main.Panels[0];
            Point docked = panel.Location;
            // The photo area, the parent of the main tab control, is padded on the left by the
            // docked panel's width and loses that padding while the panel floats.
            Control photoArea = FilterPanelTests.Find<TabControl>(main).Parent;
            Assert.Equal(panel.Width, photoArea.Padding.Left);
            panel.dockUndockWindow();
            State(panel, false, false);
            Assert.Equal(0, photoArea.Padding.Left);
            // A floating panel made as wide as the main window is narrowed on docking to a third
            // of the client width, using integer division.
            panel.Width = main.ClientSize.Width;
            panel.expandCollapseWindow();
            State(panel, false, true);
            panel.expandCollapseWindow();
            panel.dockUndockWindow();
            State(panel, true, false);
            Assert.Equal(docked, panel.Location);
            Assert.Equal(main.ClientSize.Width / 3, panel.Width);
            Assert.Equal(panel.Width, photoArea.Padding.Left);
            // Resizing to the panel's own top-left corner stops at MinSize rather than giving an
            // empty panel.
            panel.resizeWindow(panel.Location);
            Assert.Equal(panel.MinSize, panel.Size);

            // The collapsed state survives undocking.
            panel.expandCollapseWindow();
            State(panel, true, true);
            panel.dockUndockWindow();
            State(panel, false, true);
        }

        [Fact]
        public void FloatingPlaceOffEveryScreenComesBackOntoThePrimary()
        {
            DialogWindow panel = Main().PhotoInfoWindow;
            // A location far off every screen is moved into the primary screen's working area when
            // the panel floats.
            panel.FloatingLocation = new Point(-50000, -50000);
            panel.dockUndockWindow();
            Assert.True(Screen.PrimaryScreen.WorkingArea.Contains(panel.Location));
        }

        [Fact]
        public void LayoutIsRememberedAndTheResetGestureForgetsIt()
        {
            MainWindow main = Main();
            DialogWindow panel = main.Panels[3];
            panel.dockUndockWindow();
            panel.Location = new Point(123, 234);
            // PlacePanels(true) reapplies the remembered layout: the floated panel keeps its state
            // and its place.
            main.PlacePanels(true);
            State(panel, false, false);
            Assert.Equal(new Point(123, 234), panel.Location);

            main.EditListWindow.expandCollapseWindow();
            // ResetPreferences(true) returns every panel to the default, docked and expanded.
            ApplicationManager.getInstance().ResetPreferences(true);
            State(panel, true, false);
            // The collapsed Edit List comes back at its first size, not at strip width.
            Assert.Equal(306, main.EditListWindow.Width);
        }

        [Fact]
        public void BirdsEyeShowsTheActivePhotosThumbnail()
        {
            MainWindow main = Main();
            // A 600 by 100 picture gives a 300 by 50 thumbnail, with both sides halved and the 6
            // to 1 ratio kept.
            ApplicationManager.getInstance().ParseArgs(new[] { TestFiles.Picture(TestFiles.Folder(), "wide.png", 600, 100) });
            PictureBox thumbnail = (PictureBox)main.Panels[3].Controls.Find("Thumbnail", true)[0];
            Assert.Equal(new Size(300, 50), thumbnail.Image.Size);
        }
    }
}

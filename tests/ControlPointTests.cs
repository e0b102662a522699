/*
 * Places control points with the tools through simulated mouse events on the photo view, and
 * checks the resulting filters, undo steps and colours. OpenPhoto opens a 40 by 30 picture. The
 * colours asserted below show that its left part reads CornflowerBlue (100, 149, 237) and its
 * right part the colour passed in. Choose picks a tool from the Tools menu, and Click turns photo
 * coordinates into view coordinates before raising a down and an up event. Each test starts with
 * Choose, because the click's effect depends on the active tool.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using pelvavio.Controller;
using pelvavio.Controller.Toolbars.Tools;
using pelvavio.Interface;
using pelvavio.Interface.Types;
using Xunit;

namespace pelvavio.Tests
{
    // Control points placed by the tools, the current point reset, black and white point, watch points.
    public class ControlPointTests
    {
        private static Photo OpenPhoto()
        {
            ApplicationManager am = TestFiles.MainWindowBehindLicence();
            am.ParseArgs(new[] { TestFiles.Picture(TestFiles.Folder(), "points.png", 40, 30, Color.FromArgb(240, 230, 220)) });
            return am.getPhotoController().GetActivePhoto();
        }

        private static void Click(Photo photo, MouseButtons button, int x, int y)
        {
            // The mouse handlers take view coordinates, so the photo pixel is mapped through
            // ToView first. A down then an up at the same spot makes a click.
            Point at = photo.View.ToView(new Point(x, y));
            FilterPanelTests.Raise(photo.View, "OnMouseDown", new MouseEventArgs(button, 1, at.X, at.Y, 0));
            FilterPanelTests.Raise(photo.View, "OnMouseUp", new MouseEventArgs(button, 1, at.X, at.Y, 0));
        }

        private static void Choose(string tool)
        {
            MainWindow main = (MainWindow)ApplicationManager.getInstance().getMainWindow();
            ToolStripMenuItem tools = main.MainMenuStrip.Items.Cast<ToolStripMenuItem>().First(i => i.Text == "&Tools");
            // The & accelerators are stripped so that tools can be named plainly.
            tools.DropDownItems.Cast<ToolStripMenuItem>().First(i => i.Text.Replace("&", "") == tool).PerformClick();
        }

        [Fact]
        public void BlackPointIsOneUndoStepAndRightClickOpensTheMenuInstead()
        {
            Photo photo = OpenPhoto();
            Choose("Black Point");
            // The new point stands on the clicked pixel and adds one edit-list entry. One undo
            // removes it and leaves nothing to undo, so placing a point is a single undo step.
            Click(photo, MouseButtons.Left, 8, 6);
            Filter point = photo.FilterChain.getFilters().Single();
            Assert.Equal("blackpoint", point.getKind());
            Assert.Equal(new Point(8, 6), pelvavio.Controller.PhotoInteraction.HandleToolObserver.Position(point));
            Assert.Single(FilterPanelTests.All(ApplicationManager.getInstance().getEditListWindow()).OfType<pelvavio.Controller.EditList.FilterEntry>());
            photo.FilterChain.undo();
            Assert.Empty(photo.FilterChain.getFilters());
            Assert.False(photo.FilterChain.canUndo());

            Choose("Color Point");
            // x = -11 lies outside the 40-pixel-wide picture, so no point is placed and no undo
            // step is recorded.
            Click(photo, MouseButtons.Left, -11, 10);
            Assert.Empty(photo.FilterChain.getFilters());
            Assert.False(photo.FilterChain.canUndo());
            Click(photo, MouseButtons.Right, 20, 10);
            // The menu is a private static field of DirectSelectTool, so it is read by reflection.
            // A right click opens it instead of placing a point.
            ContextMenuStrip menu = (ContextMenuStrip)typeof(DirectSelectTool).GetField("s_contextMenu", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Assert.True(menu.Visible);
            menu.Close();
            Assert.Empty(photo.FilterChain.getFilters());
        }

        [Fact]
        public void SelectionToolChosenAgainTogglesTheModifier()
        {
            Photo photo = OpenPhoto();
            Choose("Selection Point");
            // Choosing the tool sets the modifier to 1, and choosing it again while active clears
            // it. A point placed at that moment takes mode 0, matching the modifier.
            Assert.Equal(1, ApplicationManager.getInstance().getToolbarManager().PlusMinusModifier);
            Choose("Selection Point");
            Assert.Equal(0, ApplicationManager.getInstance().getToolbarManager().PlusMinusModifier);
            Click(photo, MouseButtons.Left, 30, 20);
            Assert.Equal(0, photo.FilterChain.getFilters().Single().getParameter("mode").Value.aInt);
            Choose("Selection Point");
            Assert.Equal(1, ApplicationManager.getInstance().getToolbarManager().PlusMinusModifier);
        }

        [Fact]
        public void ResetCurrentPointRestoresItsDefaultsWhereItStands()
        {
            Photo photo = OpenPhoto();
            Choose("Color Point");
            Click(photo, MouseButtons.Left, 12, 12);
            Filter point = photo.FilterChain.getFilters().Single();
            IPMParameter brightness = new IPMParameter { Name = "brightness" };
            brightness.Value.aInt = 70;
            // Brightness is raised to 70 so the reset has something to restore.
            point.setParameter(brightness);
            Choose("Reset Current Point");
            // The reset returns brightness to 0 and size to 50 but keeps x at 12. One undo brings
            // back 70, so the reset is a single undo step.
            Assert.Equal(0, point.getParameter("brightness").Value.aInt);
            Assert.Equal(50, point.getParameter("size").Value.aInt);
            Assert.Equal(12, point.getParameter("x").Value.aInt);
            photo.FilterChain.undo();
            Assert.Equal(70, point.getParameter("brightness").Value.aInt);
        }

        [Fact]
        public void BlackAndWhitePointsTakeThePhotosColoursThere()
        {
            Photo photo = OpenPhoto();
            Choose("Black Point");
            // (5, 5) lies in the blue part and (35, 25) in the right part, so the black point
            // reads CornflowerBlue and the white point reads 240, 230, 220.
            Click(photo, MouseButtons.Left, 5, 5);
            Choose("White Point");
            Click(photo, MouseButtons.Left, 35, 25);
            Assert.Equal(Color.CornflowerBlue.ToArgb(), photo.BlackPointColor.ToArgb());
            Assert.Equal(Color.FromArgb(240, 230, 220).ToArgb(), photo.WhitePointColor.ToArgb());

            // Direct select drags the white point onto the left half: it takes that colour.
            Choose("Direct Select");
            // The down event lands on the white point and the up event at (10, 20). Index 1 is the
            // white point, since it was placed second.
            Point from = photo.View.ToView(new Point(35, 25)), to = photo.View.ToView(new Point(10, 20));
            FilterPanelTests.Raise(photo.View, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, from.X, from.Y, 0));
            FilterPanelTests.Raise(photo.View, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, to.X, to.Y, 0));
            Assert.Equal(new Point(10, 20), pelvavio.Controller.PhotoInteraction.HandleToolObserver.Position(photo.FilterChain.getFilters()[1]));
            Assert.Equal(Color.CornflowerBlue.ToArgb(), photo.WhitePointColor.ToArgb());
        }

        [Fact]
        public void WatchPointsFollowMoveEndAndCancel()
        {
            Photo photo = OpenPhoto();
            Control info = ApplicationManager.getInstance().getPhotoInfoWindow();
            Choose("Watch Point");
            ToolBase tool = ApplicationManager.getInstance().getToolbarManager().ActiveTool;
            // i = -1 uses (-11, 3), beside the picture. Then i = 0 to 4 uses x = 30 to 34 on row
            // 3, each a move followed by a release.
            for (int i = -1; i < 5; i++)
            {
                // The first point lies beside the picture: it is not kept.
                Point at = photo.View.ToView(i < 0 ? new Point(-11, 3) : new Point(30 + i, 3));
                FilterPanelTests.Raise(photo.View, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, at.X, at.Y, 0));
                FilterPanelTests.Raise(photo.View, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0));
            }
            // Four points kept, the fifth not.
            Assert.Equal("30, 3: R 240 G 230 B 220", FilterPanelTests.Find<Label>(info, "WatchPoint0").Text);
            Assert.Equal("33, 3: R 240 G 230 B 220", FilterPanelTests.Find<Label>(info, "WatchPoint3").Text);

            // moveTool is called directly with a photo position. The pointer readout shows the
            // blue part's colour at (1, 1), and cancelTool empties it.
            tool.moveTool(new ToolParameters { Photo = photo, Position = new Point(1, 1) });
            Assert.Equal("1, 1: R 100 G 149 B 237", FilterPanelTests.Find<Label>(info, "Pointer").Text);
            tool.cancelTool();
            Assert.Equal("", FilterPanelTests.Find<Label>(info, "Pointer").Text);
        }
    }
}

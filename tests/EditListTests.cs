using System;
using System.Linq;
using System.Windows.Forms;
using pelvavio.Controller;
using pelvavio.Controller.EditList;
using pelvavio.Interface;
using Xunit;
using IPM = pelvavio.Windows.Forms.IPM;

namespace pelvavio.Tests
{
    // J7: filters added from the Adjust menu, their entries, panels and opacity rows, undo and redo.
    public class EditListTests
    {
        private static ToolStripMenuItem MenuItem(MainWindow main, string menu, string item)
        {
            ToolStripMenuItem top = main.MenuStrip.Items.Cast<ToolStripMenuItem>().First(i => i.Text.Replace("&", "") == menu);
            return top.DropDownItems.Cast<ToolStripMenuItem>().First(i => i.Text.Replace("&", "") == item);
        }

        [Fact]
        public void AdjustMenuAddsAFilterWhoseEntryPanelAndMixerEditItUndoably()
        {
            ApplicationManager am = TestFiles.MainWindowBehindLicence();
            MainWindow main = (MainWindow)am.getMainWindow();
            am.ParseArgs(new[] { TestFiles.Picture(TestFiles.Folder(), "edit.png") });
            Photo photo = am.getPhotoController().GetActivePhoto();
            EditListViewManager view = am.getEditListWindow().EditListViewManager;

            MenuItem(main, "Adjust", "Brightness").PerformClick();
            Filter filter = photo.FilterChain.getFilters().Single();
            FilterEntry entry = view.List.Controls.OfType<FilterEntry>().Single();
            Assert.Same(filter, view.SelectedComponent is pelvavio.Editlist.EditListModelFilterWrapper ? ((pelvavio.Editlist.EditListModelFilterWrapper)view.SelectedComponent).Filter : null);
            FilterPanelTests.Raise(FilterPanelTests.Find<pelvavio.Windows.Forms.Twirler>(entry, "Twirler"), "OnClick", EventArgs.Empty);
            FilterPanelTests.Find<IPM.Slider>(entry.Panel, "brightness").Value = 40;
            Assert.Equal(40, filter.getParameter("brightness").Value.aInt);

            OpacityControl row = view.List.Controls.OfType<OpacityControl>().Single();
            FilterPanelTests.Raise(FilterPanelTests.Find<pelvavio.Windows.Forms.Twirler>(row), "OnClick", EventArgs.Empty);
            row = view.List.Controls.OfType<OpacityControl>().Single();
            OpacityGui mixer = FilterPanelTests.Find<OpacityGui>(row);
            IPM.TabControl tabs = FilterPanelTests.Find<IPM.TabControl>(mixer);
            Assert.IsType<IPM.ComboBox>(tabs.Selector);
            Assert.Equal(3, tabs.Pages.Count);
            FilterPanelTests.Raise(FilterPanelTests.Find<pelvavio.Windows.Forms.CheckBox>(row), "OnClick", EventArgs.Empty);
            FilterPanelTests.Find<IPM.Slider>(tabs.Pages[0], "pelvavio.Opacity1").Value = 60;
            Assert.Equal(1, filter.getParameter("pelvavio.OpacityOn").Value.aInt);
            Assert.Equal(60, filter.getParameter("pelvavio.Opacity1").Value.aInt);

            MenuItem(main, "Edit", "Undo").PerformClick();
            Assert.Equal(0, filter.getParameter("pelvavio.Opacity1").Value.aInt);
            MenuItem(main, "Edit", "Undo").PerformClick();
            MenuItem(main, "Edit", "Undo").PerformClick();
            Assert.Equal(0, filter.getParameter("brightness").Value.aInt);
            MenuItem(main, "Edit", "Undo").PerformClick();
            Assert.Empty(photo.FilterChain.getFilters());
            Assert.Empty(view.List.Controls);
            Assert.False(UndoManager.CanUndo);

            MenuItem(main, "Edit", "Redo").PerformClick();
            MenuItem(main, "Edit", "Redo").PerformClick();
            Assert.Same(filter, photo.FilterChain.getFilters().Single());
            Assert.Equal(40, filter.getParameter("brightness").Value.aInt);
            Assert.Single(view.List.Controls.OfType<FilterEntry>());
            Assert.True(UndoManager.CanRedo);
        }

        [Fact]
        public void WithoutAPhotoUndoRedoAndAdjustDoNothing()
        {
            ApplicationManager.DisposeInstance();
            ApplicationManager am = TestFiles.MainWindowBehindLicence();
            MainWindow main = (MainWindow)am.getMainWindow();
            Assert.False(UndoManager.CanUndo);
            MenuItem(main, "Edit", "Undo").PerformClick();
            MenuItem(main, "Edit", "Redo").PerformClick();
            MenuItem(main, "Adjust", "LCH").PerformClick();
            Assert.Empty(am.getEditListWindow().EditListViewManager.List.Controls);
        }
    }
}

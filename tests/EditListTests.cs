/*
 * Drives the Adjust and Edit menus against one open photo. It checks that a filter added from the
 * menu is selected in the edit list, that its panel slider and opacity mixer write its parameters,
 * and that each change is an undo step undone and redone in order. The second test disposes the
 * application manager first, so it starts with no photo and the menu commands must leave the edit
 * list empty.
 */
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
    // Filters added from the Adjust menu, their entries, panels and opacity rows, undo and redo.
    public class EditListTests
    {
        private static ToolStripMenuItem MenuItem(MainWindow main, string menu, string item)
        {
            // Menu and item texts carry & accelerators, which are stripped before comparing.
            ToolStripMenuItem top = main.MainMenuStrip.Items.Cast<ToolStripMenuItem>().First(i => i.Text.Replace("&", "") == menu);
            return top.DropDownItems.Cast<ToolStripMenuItem>().First(i => i.Text.Replace("&", "") == item);
        }

        [Fact]
        public void AdjustMenuAddsAFilterWhoseEntryPanelAndMixerEditItUndoably()
        {
            ApplicationManager am = TestFiles.MainWindowBehindLicence();
            MainWindow main = (MainWindow)am.getMainWindow();
            am.ParseArgs(new[] { TestFiles.Picture(TestFiles.Folder(), "edit.png") });
            Photo photo = am.getPhotoController().GetActivePhoto();
            Control view = FilterPanelTests.Find<Panel>(am.getEditListWindow(), "EditList");

            MenuItem(main, "Adjust", "Brightness").PerformClick();
            Filter filter = photo.FilterChain.getFilters().Single();
            FilterEntry entry = view.Controls.OfType<FilterEntry>().Single();
            pelvavio.Editlist.IEditListComponentWrapper selected = am.getEditListWindow().EditListViewManager.SelectedComponent;
            // A selection wrapper of another kind yields null here and fails the check.
            Assert.Same(filter, selected is pelvavio.Editlist.EditListModelFilterWrapper ? ((pelvavio.Editlist.EditListModelFilterWrapper)selected).Filter : null);
            // Clicking the twirler opens the entry's panel. Only then can the slider named after
            // the brightness parameter be found and set.
            FilterPanelTests.Raise(FilterPanelTests.Find<pelvavio.Windows.Forms.Twirler>(entry, "Twirler"), "OnClick", EventArgs.Empty);
            FilterPanelTests.Find<IPM.Slider>(entry, "brightness").Value = 40;
            Assert.Equal(40, filter.getParameter("brightness").Value.aInt);

            OpacityControl row = view.Controls.OfType<OpacityControl>().Single();
            // Twirling the opacity row open puts the mixer inside it: a tab control with a combo
            // box as selector and three pages.
            FilterPanelTests.Raise(FilterPanelTests.Find<pelvavio.Windows.Forms.Twirler>(row), "OnClick", EventArgs.Empty);
            OpacityGui mixer = FilterPanelTests.Find<OpacityGui>(row);
            IPM.TabControl tabs = FilterPanelTests.Find<IPM.TabControl>(mixer);
            Assert.IsType<IPM.ComboBox>(tabs.Selector);
            Assert.Equal(3, tabs.Pages.Count);
            // Clicking the row's check box switches opacity on, which OpacityOn = 1 shows. The
            // slider on page 0 writes Opacity1.
            FilterPanelTests.Raise(FilterPanelTests.Find<pelvavio.Windows.Forms.CheckBox>(row), "OnClick", EventArgs.Empty);
            FilterPanelTests.Find<IPM.Slider>(tabs.Pages[0], "pelvavio.Opacity1").Value = 60;
            Assert.Equal(1, filter.getParameter("pelvavio.OpacityOn").Value.aInt);
            Assert.Equal(60, filter.getParameter("pelvavio.Opacity1").Value.aInt);
            // Closed again, the row lets the mixer go and shrinks to its header.
            FilterPanelTests.Raise(FilterPanelTests.Find<pelvavio.Windows.Forms.Twirler>(row), "OnClick", EventArgs.Empty);
            Assert.Empty(FilterPanelTests.All(row).OfType<OpacityGui>());
            // Closed, the row keeps only its 25-pixel header.
            Assert.Equal(25, row.Height);

            // Undo works newest first. The first step clears Opacity1, two more bring brightness
            // back to 0, and the fourth removes the filter and its controls, leaving nothing to
            // undo.
            MenuItem(main, "Edit", "Undo").PerformClick();
            Assert.Equal(0, filter.getParameter("pelvavio.Opacity1").Value.aInt);
            MenuItem(main, "Edit", "Undo").PerformClick();
            MenuItem(main, "Edit", "Undo").PerformClick();
            Assert.Equal(0, filter.getParameter("brightness").Value.aInt);
            MenuItem(main, "Edit", "Undo").PerformClick();
            Assert.Empty(photo.FilterChain.getFilters());
            Assert.Empty(view.Controls);
            Assert.False(UndoManager.CanUndo);

            // Two redos bring back the same filter object and brightness 40. Steps remain after
            // them, so CanRedo is still true.
            MenuItem(main, "Edit", "Redo").PerformClick();
            MenuItem(main, "Edit", "Redo").PerformClick();
            Assert.Same(filter, photo.FilterChain.getFilters().Single());
            Assert.Equal(40, filter.getParameter("brightness").Value.aInt);
            Assert.Single(view.Controls.OfType<FilterEntry>());
            Assert.True(UndoManager.CanRedo);
        }

        [Fact]
        public void WithoutAPhotoUndoRedoAndAdjustDoNothing()
        {
            // Disposing the instance first means no photo is open, so the Undo, Redo and Adjust
            // commands have nothing to act on.
            ApplicationManager.DisposeInstance();
            ApplicationManager am = TestFiles.MainWindowBehindLicence();
            MainWindow main = (MainWindow)am.getMainWindow();
            Assert.False(UndoManager.CanUndo);
            MenuItem(main, "Edit", "Undo").PerformClick();
            MenuItem(main, "Edit", "Redo").PerformClick();
            MenuItem(main, "Adjust", "LCH").PerformClick();
            Assert.Empty(FilterPanelTests.Find<Panel>(am.getEditListWindow(), "EditList").Controls);
        }
    }
}

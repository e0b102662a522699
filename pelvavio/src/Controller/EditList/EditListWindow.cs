/*
 * Sets up the edit list panel as a right-docked, expanded dialog window and creates the view
 * manager that draws the active photo's filter list into the window's content area, which the main
 * window then uses to show photos and refresh the list.
 */
using pelvavio.Base.Workspaces;
using pelvavio.Controller.PhotoInfo;
using pelvavio.Windows.Forms;

namespace pelvavio.Controller.EditList
{
    /// <summary>
    /// The edit list panel, docked on the right with a resize grip.
    /// </summary>
    public class EditListWindow : DialogWindowRight
    {
        public EditListWindow(string dialogName)
            : base(dialogName, DialogWindowDockingPosition.Right, DialogWindowDisplayState.Expand, DialogWindowDockingState.Docking, false)
        {
            Size = new System.Drawing.Size(306, 320);
            MinSize = new System.Drawing.Size(200, 120);
            _collapsedSize = new System.Drawing.Size(18, 320);
            EditListViewManager = new EditListViewManager(_dialogContent);
        }

        public readonly EditListViewManager EditListViewManager;

        public override ScreenComponent ScreenComponent
        {
            get { return ScreenComponent.COMPONENT_EDIT_LIST; }
        }
    }
}

/*
 * Static handlers that change the active tool through the toolbar manager owned by the
 * ApplicationManager singleton. Each Register handler creates a new tool instance and registers it
 * with a modifier value. Most handlers pass a fixed 1, while the selection handler derives the
 * value from the current plus/minus modifier. The reset handler resets control points on the
 * active photo and passes the returned edit-list actions to the edit list window so its view is
 * updated.
 */
using System.Collections.Generic;
using pelvavio.Editlist;
using pelvavio.Controller.Toolbars.Tools;

namespace pelvavio.Controller
{
    class MenuControllerHandle
    {
        private MenuControllerHandle() { }

        private static MenuControllerHandle _instance = new MenuControllerHandle();
        internal static MenuControllerHandle Instance { get { return _instance; } }

        internal static bool BlackPointEnabled { set { } }

        internal static bool WhitePointEnabled { set { } }

        /// <summary>
        /// The method returns true once the tool is registered; the result reports nothing else.
        /// </summary>
        internal static bool RegisterAdjustColorHandle(object sender, System.EventArgs e)
        {
            ApplicationManager.getInstance().getToolbarManager().RegisterTool(new AdjustColorHandleTool(), 1);
            return true;
        }

        internal static bool RegisterSelectionHandle(object sender, System.EventArgs e)
        {
            int mod = ApplicationManager.getInstance().getToolbarManager().PlusMinusModifier;
            // If the selection tool is already active, the modifier is flipped: Abs(1-1) gives 0
            // and Abs(0-1) gives 1. Otherwise the current modifier is reused unchanged.
            if (ApplicationManager.getInstance().getToolbarManager().ActiveTool is ControlPointSelectionTool)
            {
                mod = System.Math.Abs(mod - 1);
            }
            ApplicationManager.getInstance().getToolbarManager().RegisterTool(new ControlPointSelectionTool(), mod); 
            return true;
        }

        internal static void RegisterRedeyeHandle(object sender, System.EventArgs e)
        {
            ApplicationManager.getInstance().getToolbarManager().RegisterTool(new RedEyeHandleTool(), 1); 
        }

        internal static void RegisterWhitePointHandle(object sender, System.EventArgs e)
        {
            ApplicationManager.getInstance().getToolbarManager().RegisterTool(new WhitePointHandleTool(), 1); 
        }

        internal static void RegisterBlackPointHandle(object sender, System.EventArgs e)
        {
            ApplicationManager.getInstance().getToolbarManager().RegisterTool(new BlackPointHandleTool(), 1); 
        }

        internal static void RegisterNeutralPointHandle(object sender, System.EventArgs e)
        {
            ApplicationManager.getInstance().getToolbarManager().RegisterTool(new NeutralPointHandleTool(), 1); 
        }

        internal static void ResetCurrentHandle(object sender, System.EventArgs e)
        {
            Photo photo = ApplicationManager.getInstance().getPhotoController().GetActivePhoto();
            // Without an active photo, nothing is reset and the edit list view is not touched.
            if(photo==null) return;
            // resetUPoint returns the edit-list actions it produced, and updateView receives
            // exactly that list.
            List<EditListActionObjectWrapper> actionList = photo.EditListController.resetUPoint();
            ApplicationManager.getInstance().getEditListWindow().EditListViewManager.updateView(actionList);
        }
    }
}

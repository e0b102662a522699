using System;
using System.Windows.Forms;
using pelvavio.Controller.PhotoInteraction;

namespace pelvavio.Controller.Toolbars.Tools
{
    /// <summary>
    /// The default tool: a left press takes the control point under the pointer (it becomes
    /// current) and the release moves it; a right press opens the point menu.
    /// </summary>
    class DirectSelectTool : ToolBase
    {
        private static ContextMenuStrip s_contextMenu;

        public override void beginTool(ToolParameters prms)
        {
            if (prms.Buttons == MouseButtons.Left)
                HandleToolObserver.Grab(prms);
            else if (prms.Buttons == MouseButtons.Right)
                ShowContextMenu(prms);
        }

        public override void endTool(ToolParameters prms)
        {
            HandleToolObserver.endHandle(prms);
            prms.Photo.UpdateBlackAndWhitePoint();
        }

        public override Cursor getCursor(bool invert)
        {
            return System.Windows.Forms.Cursors.Default;
        }

        public override ToolBase RenewObject()
        {
            return new DirectSelectTool();
        }

        public override void ToolOptionsChangeListener(object sender, EventArgs e)
        {
        }

        /// <summary>Opens the point menu (reset the current point) where the pointer is.</summary>
        internal static void ShowContextMenu(ToolParameters prms)
        {
            if (s_contextMenu == null)
            {
                s_contextMenu = new ContextMenuStrip();
                s_contextMenu.Items.Add(Languages.Language.Instance.getStringForId("@Application.Menu.Tools.ResetPoint"), null, new EventHandler(MenuControllerHandle.ResetCurrentHandle));
            }
            s_contextMenu.Show(prms.Photo.View, prms.Photo.View.ToView(prms.Position));
        }
    }

    /// <summary>Places selection points, adding to or taking from the selection by the modifier.</summary>
    class ControlPointSelectionTool : HandleTool
    {
        public override void beginTool(ToolParameters prms)
        {
            if (prms.Buttons == MouseButtons.Left)
            {
                prms.Photo.FilterChain.setUndoSectionBegin();
                HandleToolObserver.beginToolSelectionHandle(prms, ApplicationManager.getInstance().getToolbarManager().PlusMinusModifier);
                prms.Photo.FilterChain.setUndoSectionEnd();
            }
            else
                DirectSelectTool.ShowContextMenu(prms);
        }

        public override void ToolOptionsChangeListener(object sender, EventArgs e)
        {
        }
    }
}

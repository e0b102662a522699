/*
 * A watch-point mouse tool that passes cursor moves, button releases and cancels to the photo info
 * window's watch point controller. A right-button release opens the controller's dialog, and a
 * left-button release finishes the tool.
 */
using System;
using pelvavio.Cursors;
using System.Windows.Forms;
using pelvavio.Controller.PhotoInfo;
namespace pelvavio.Controller.Toolbars.Tools
{
    class WatchPointTool : ToolBase
    {
        public WatchPointTool()
            : base()
        {
        }

        /// <summary>
        /// A press does no work here, so the controller is first reached through moveTool.
        /// </summary>
        public override void beginTool(ToolParameters prms)
        {
            if (prms.Buttons == MouseButtons.Right)
            {
                return;
            }
        }
        public override void moveTool(ToolParameters prms)
        {
            _watchPointController.Tool_Move(prms.Position);
        }

        /// <summary>
        /// Releases with buttons other than right or left are ignored.
        /// </summary>
        public override void endTool(ToolParameters prms)
        {
            if (prms.Buttons == MouseButtons.Right)
            {
                _watchPointController.Tool_ShowDialog();
                return;
            }
            else if (prms.Buttons == MouseButtons.Left)
            {
                _watchPointController.Tool_Ends();
            }
        }

        public override void cancelTool()
        {
            _watchPointController.Tool_Cancels();
        }

        /// <summary>
        /// A new instance looks up the controller again when it is constructed.
        /// </summary>
        public override ToolBase RenewObject()
        {
            return new WatchPointTool();
        }

        public override System.Windows.Forms.Cursor getCursor(bool invert)
        {
            return CursorLoader.Instance.Point;
        }


        public override void ToolOptionsChangeListener(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Set once, when the tool is constructed.
        /// </summary>
        private WatchPointController _watchPointController = ApplicationManager.getInstance().getPhotoInfoWindow().WatchPointController;
    }
}

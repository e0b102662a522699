using System;
using System.Drawing;
using System.Windows.Forms;

namespace pelvavio.Controller.Toolbars.Tools
{
    /// <summary>
    /// A tool of the photo view: the view hands it the mouse's press, moves and release, and
    /// shows its cursor; cancelTool drops what it has begun.
    /// </summary>
    public abstract class ToolBase
    {
        public abstract void beginTool(ToolParameters prms);

        public virtual void moveTool(ToolParameters prms) { }

        public virtual void endTool(ToolParameters prms) { }

        public virtual void cancelTool() { }

        public abstract Cursor getCursor(bool invert);

        /// <summary>The tool to use the next time it is chosen.</summary>
        public abstract ToolBase RenewObject();

        public abstract void ToolOptionsChangeListener(object sender, EventArgs e);
    }

    /// <summary>One mouse event on a photo: the buttons, the photo and the point in image pixels.</summary>
    public class ToolParameters
    {
        public MouseButtons Buttons;
        public Photo Photo;
        public Point Position;
    }
}

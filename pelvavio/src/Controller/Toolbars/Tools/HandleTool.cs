/*
 * Point-style tools that delegate handle work to HandleToolObserver, with red-eye and black-point
 * variants. On a left-button press, each variant marks the start of an undo section on the photo's
 * filter chain, calls the observer's begin method and marks the end of the section. On release,
 * the observer ends the handle, and the black-point tool then updates the photo's black and white
 * points.
 */
using System;
using System.Windows.Forms;
using pelvavio.Controller.PhotoInteraction;
using pelvavio.Cursors;

namespace pelvavio.Controller.Toolbars.Tools
{
    abstract class HandleTool : ToolBase
    {
        public override Cursor getCursor(bool invert)
        {
            return pelvavio.Cursors.CursorLoader.Instance.Point;
        }

        /// <summary>
        /// Returns this same instance, so every renewal reuses one tool object.
        /// </summary>
        public override ToolBase RenewObject()
        {
            return this;
        }

        public override void endTool(ToolParameters prms)
        {
            HandleToolObserver.endHandle(prms);
        }

    }

    class RedEyeHandleTool : HandleTool
    {
        public override void beginTool(ToolParameters prms)
        {
            // The check is equality, so other buttons or combined presses such as Left plus Right
            // start nothing.
            if (prms.Buttons == MouseButtons.Left)
            {
                prms.Photo.FilterChain.setUndoSectionBegin();
                HandleToolObserver.beginToolRedEyeHandle(prms);
                prms.Photo.FilterChain.setUndoSectionEnd();
            }
        }

        public override void ToolOptionsChangeListener(object sender, EventArgs e)
        {
            
        }        

    }

    class BlackPointHandleTool : HandleTool
    {
        public override void beginTool(ToolParameters prms)
        {
            if (prms.Buttons == MouseButtons.Left)
            {
                prms.Photo.FilterChain.setUndoSectionBegin();
                HandleToolObserver.beginToolBPHandle(prms);
                prms.Photo.FilterChain.setUndoSectionEnd();

            }
        }

        public override void endTool(ToolParameters prms)
        {
            // The observer ends the handle first, so the black and white point update follows it.
            base.endTool(prms);
            prms.Photo.UpdateBlackAndWhitePoint();
        }

        public override void ToolOptionsChangeListener(object sender, EventArgs e)
        {
            
        }        

    }
}

using System.Windows.Forms;


namespace pelvavio.Controller.Toolbars.Tools {
    /// <summary>
    /// the white point handle tool
    /// </summary>
    class WhitePointHandleTool : HandleTool {

        /// <summary>
        /// create an undo section for this tool
        /// </summary>
        public override void beginTool(ToolParameters prms) {
            // Only a left click opens an undo section; other buttons record nothing and leave the
            // filter chain untouched.
            if (prms.Buttons == MouseButtons.Left) {
                // Begin and end bracket the handle change so it undoes as one step; an exception
                // in between leaves the section open.
                prms.Photo.FilterChain.setUndoSectionBegin();
                PhotoInteraction.HandleToolObserver.beginToolWPHandle(prms);
                prms.Photo.FilterChain.setUndoSectionEnd();
            }
        }

        public override void ToolOptionsChangeListener(object sender, System.EventArgs e) {
        }

        /// <summary>
        /// post call to HandleTool
        /// the default behaviour of this tool ends here
        /// </summary>
        public override void endTool(ToolParameters prms) {
            // The base handling must finish first so the points are recomputed from the final
            // handle state.
            base.endTool(prms);
            prms.Photo.UpdateBlackAndWhitePoint();
        }
    }
}

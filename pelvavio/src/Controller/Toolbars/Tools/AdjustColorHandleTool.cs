namespace pelvavio.Controller.Toolbars.Tools
{
    using System;
    using System.Windows.Forms;

    using pelvavio.Base;
    using pelvavio.Controller.PhotoInteraction;

    /// <summary>
    /// The tool for adjusting color handles.
    /// </summary>
	internal class AdjustColorHandleTool : HandleTool 
    {
        #region ITool Members

        /// <summary>
        /// Begins the tool.
        /// </summary>
        /// <param name="prms">The prms.</param>
        public override void beginTool(ToolParameters prms)
        {
            // Only the exact left button starts an adjustment; a combination such as left with
            // right falls through to the context menu.
            if (prms.Buttons == MouseButtons.Left)
            {
                // Open and close the undo section around the adjustment so the whole change undoes
                // as one step; the end call must run after the adjustment or the section stays
                // open.
                prms.Photo.FilterChain.setUndoSectionBegin();

                HandleToolObserver.beginToolAdjustColorHandle(prms);

                prms.Photo.FilterChain.setUndoSectionEnd();
            }
            else
            {
                // Every other button, including none, shows the selection context menu.
                DirectSelectTool.ShowContextMenu(prms);
            }
        }

        /// <summary>
        /// Handles any change events that occur in Options bar.
        /// </summary>
        /// <param name="sender"> The source of the event.</param>
        /// <param name="e">An <see cref="System.EventArgs">EventArgs</see> that contains the event data.</param>
        public override void ToolOptionsChangeListener(Object sender, EventArgs e)
        {

        }

        #endregion
    }

}

/*
 * A handle tool that starts neutral-point handle placement through HandleToolObserver on a left
 * mouse press. That step runs inside a single undo section of the photo's filter chain.
 */
using System;
using pelvavio.Controller.PhotoInteraction;
using System.Windows.Forms;
using pelvavio.Base;

namespace pelvavio.Controller.Toolbars.Tools
{
	class NeutralPointHandleTool : HandleTool
	{
		public override void beginTool(ToolParameters prms)
		{
			if (prms.Buttons == MouseButtons.Left)
			{
				prms.Photo.FilterChain.setUndoSectionBegin();
				HandleToolObserver.beginToolNPHandle(prms);
				prms.Photo.FilterChain.setUndoSectionEnd();
			}
		}

		/// <summary>
		/// Changes to the tool options have no effect on this tool.
		/// </summary>
		public override void ToolOptionsChangeListener(object sender, EventArgs e)
		{
		}
	}
}

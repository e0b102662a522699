using System;
using System.Windows.Forms;

namespace pelvavio.Controller.Toolbars.Tools
{
    /// <summary>The default tool: pointing at the photo changes nothing.</summary>
    class DirectSelectTool : ToolBase
    {
        public override void beginTool(ToolParameters prms)
        {
        }

        public override Cursor getCursor(bool invert)
        {
            return Cursors.Default;
        }

        public override ToolBase RenewObject()
        {
            return new DirectSelectTool();
        }

        public override void ToolOptionsChangeListener(object sender, EventArgs e)
        {
        }
    }
}

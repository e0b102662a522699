using pelvavio.Controller.Toolbars.Tools;

namespace pelvavio.Controller.Toolbars
{
    /// <summary>
    /// The tool the photo view works with. Direct select is the default, so there is always an
    /// active tool.
    /// </summary>
    public class ToolbarManager
    {
        private ToolBase _activeTool = new DirectSelectTool();
        private int _plusMinusModifier = 1;

        public ToolBase ActiveTool
        {
            get { return _activeTool; }
        }

        /// <summary>The modifier the active tool was chosen with (1 adds, 0 takes away).</summary>
        public int PlusMinusModifier
        {
            get { return _plusMinusModifier; }
        }

        /// <summary>Makes the tool active with the modifier; the one before is cancelled.</summary>
        public void RegisterTool(ToolBase tool, int modifier)
        {
            _activeTool.cancelTool();
            _activeTool = tool.RenewObject();
            _plusMinusModifier = modifier;
        }
    }
}

/*
 * Specializes DialogWindow for the right-hand photo info panel: each of its four create overrides
 * fills one inherited state field (floating or docked, collapsed or expanded) with a Right variant
 * built around this window, and ScreenComponent is fixed to PHOTO_INFO_RIGHT.
 */
using System.Windows.Forms;
using pelvavio.Base.Workspaces;
using pelvavio.Windows.Forms;
using pelvavio.Windows.Forms.DialogWindowHelper;


namespace pelvavio.Controller.PhotoInfo
{
    public class DialogWindowRight : DialogWindow
    {
        /// <summary>
        /// Forwards to the five-argument constructor with noResizer set to true, so only the longer
        /// overload can ask for a resizer.
        /// </summary>
        public DialogWindowRight(string dialogName, 
								 DialogWindowDockingPosition dockPosition,
								 DialogWindowDisplayState displayState,
								 DialogWindowDockingState dockState) : 
			this(dialogName, dockPosition, displayState, dockState, true)
        {
        }

		public DialogWindowRight(string dialogName, 
            DialogWindowDockingPosition dockPosition,
            DialogWindowDisplayState displayState,
			DialogWindowDockingState dockState, bool noResizer) : 
			base(dialogName, dockPosition, displayState, dockState, noResizer)
		{
		}

		/// <summary>
		/// Each create override overwrites its inherited field, so calling one again builds a fresh
		/// instance.
		/// </summary>
		public override void createFloatingCollapsed() 
		{
            _floatingCollapsed = new FloatingCollapsedRight(this);
		}

		public override void createFloatingExpanded()
		{
            _floatingExpanded = new FloatingExpandedRight(this);
		}

        public override void createDockingCollapsed()
		{
            _dockedCollapsed = new DockedCollapsedRight(this);
		}
        
		public override void createDockingExpanded()
		{
            _dockedExpanded = new DockedExpandedRight(this);
		}

        /// <summary>
        /// Return the screen component type
        /// </summary>
        public override ScreenComponent ScreenComponent
        {
            // Constant for every instance, whatever its docking position or state.
            get { return ScreenComponent.PHOTO_INFO_RIGHT; }
        }
    }
}

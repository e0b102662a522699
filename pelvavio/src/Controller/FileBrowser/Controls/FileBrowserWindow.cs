/*
 * A dockable dialog window that hosts a FileBrowserControl and reports itself as the
 * photo-selector screen component. It supplies left-side helpers for its floating and docked,
 * collapsed and expanded states. Its collapsed size is 44 pixels wide and follows the window's
 * current height, both at construction and after each resize.
 */
using System;

namespace pelvavio.Controller.FileBrowser.Controls
{
	/// <summary>
	/// Summary description for FileBrowserWindow.
	/// </summary>
	public class FileBrowserWindow : pelvavio.Windows.Forms.DialogWindow
	{
		#region Constructors/Destructor
		public FileBrowserWindow( string dialogName, pelvavio.Windows.Forms.DialogWindowDockingPosition dockPosition, pelvavio.Windows.Forms.DialogWindowDisplayState displayState, pelvavio.Windows.Forms.DialogWindowDockingState dockState)
			: base( dialogName, dockPosition,	displayState, dockState, false)
		{
			// Browser is created by its field initializer, which runs before the base constructor,
			// so it exists by the time it is added to the dialog content here.
			this._collapsedSize = new System.Drawing.Size ( 44, this.Height );
			this._dialogContent.Controls.Add(this.Browser);
		}

		public readonly FileBrowserControl Browser = new FileBrowserControl();
		#endregion

		#region public Properties
		
		public override pelvavio.Base.Workspaces.ScreenComponent ScreenComponent
		{
			get
			{
				return pelvavio.Base.Workspaces.ScreenComponent.COMPONENT_PHOTO_SELECTOR;
			}
		}
		#endregion

		/// <summary>
		/// Each create method fills one of the base class's four state-helper fields, and all four
		/// use the Left variant.
		/// </summary>
		public override void createFloatingCollapsed()
		{
			this._floatingCollapsed = new pelvavio.Windows.Forms.DialogWindowHelper.FloatingCollapsedLeft( this );
		}
		public override void createFloatingExpanded()
		{
			this._floatingExpanded = new pelvavio.Windows.Forms.DialogWindowHelper.FloatingExpandedLeft( this );
		}
		public override void createDockingCollapsed()
		{
			this._dockedCollapsed = new pelvavio.Windows.Forms.DialogWindowHelper.DockedCollapsedLeft( this );
		}
		public override void createDockingExpanded()
		{
			this._dockedExpanded = new pelvavio.Windows.Forms.DialogWindowHelper.DockedExpandedLeft( this );
		}

		#region Methods
		/// <summary>
		/// Raises the <see cref="SizeChanged"/> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected override void OnSizeChanged(EventArgs e)
		{
			// The base handler runs first. Then only the height is copied into the collapsed size,
			// and its width is carried over.
			base.OnSizeChanged(e);

			//set collapsed size to be same height as oneself
			this._collapsedSize = new System.Drawing.Size ( this._collapsedSize.Width, this.Height );
		}
 
		#endregion
	} //class
} //namespace

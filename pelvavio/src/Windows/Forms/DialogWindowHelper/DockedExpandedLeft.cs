/*
 * Defines the behaviour of a dialog window while it is docked and expanded. Each call adjusts the
 * shared window and returns the next strategy. Undocking keeps the window expanded but floating.
 * Collapsing swaps the size and hands over to the docked collapsed strategy.
 */
using System.Windows.Forms;
using ImagesCPP;
using System.Drawing;
using pelvavio.Windows.Forms;


namespace pelvavio.Windows.Forms.DialogWindowHelper
{
	public class DockedExpandedLeft: StrategyLeft
	{

		public DockedExpandedLeft(DialogWindow dWindow)
		{
			_dWindow = dWindow;
			
		}

		public override DialogWindowStrategy expandCollapseWindow()
		{
			return collapseWindow();
		}

		public override DialogWindowStrategy dockUndockWindow()
		{
			_dWindow.DockedLocation = _dWindow.Location;
			RenewFloatingLocationIfNecessary(); 
			_dWindow.Location = _dWindow.FloatingLocation;
			return _dWindow.getFloatingExpanded();
		}

		public override DialogWindowStrategy dockWindow()
		{
			return this;
		}
			
		public override DialogWindowStrategy undockWindow()
		{
			return dockUndockWindow();
		}
			
		public override DialogWindowStrategy collapseWindow()
		{
			// The current size is saved first so that a later expand, in either docked strategy,
			// brings back this exact size.
			_dWindow.ExpandedSize = _dWindow.Size;
			_dWindow.Size = _dWindow.CollapsedSize;
			return _dWindow.getDockingCollapsed();			
		}
		
		public override DialogWindowStrategy expandWindow()
		{
			// The window is already expanded, so this only reapplies the stored size and keeps
			// this strategy.
			_dWindow.Size = _dWindow.ExpandedSize;
			return this;
		}

		/// <summary>
		/// Moving does nothing while the window is docked.
		/// </summary>
		public override void moveWindow()
		{
		}

		public override Image[] getExpandIcon()
		{
			Image[] icons = new Image[]
			{
				ImageContainer.Instance[(ImageEnum)143],
				ImageContainer.Instance[(ImageEnum)142],
				ImageContainer.Instance[(ImageEnum)144]
			};
			return icons;
		}
	}
}

/*
 * Defines the behaviour of a dialog window while it is docked and collapsed. Each operation
 * changes the shared window's size or location and returns the strategy to use next: either this
 * object, or one the window supplies. Docking and collapsing leave the state unchanged.
 */
using System.Windows.Forms;
using ImagesCPP;
using System.Drawing;
using pelvavio.Windows.Forms;


namespace pelvavio.Windows.Forms.DialogWindowHelper
{
	public class DockedCollapsedLeft: StrategyLeft

	{

		public DockedCollapsedLeft(DialogWindow dWindow)
		{
			_dWindow = dWindow;
			
		}

		public override DialogWindowStrategy expandCollapseWindow()
		{
			return expandWindow();
		}

		public override DialogWindowStrategy dockUndockWindow()
		{
			// The docked position is saved here because the next step moves the window to its
			// floating position, which would otherwise lose it.
			_dWindow.DockedLocation = (_dWindow.Location);
			RenewFloatingLocationIfNecessary(); 
			_dWindow.Location = _dWindow.FloatingLocation;
			return _dWindow.getFloatingCollapsed();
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
			return this;			
		}
		
		public override DialogWindowStrategy expandWindow()
		{
			// Restores the size saved in ExpandedSize when the expanded docked strategy collapsed
			// the window.
			_dWindow.Size = _dWindow.ExpandedSize;
			return _dWindow.getDockingExpanded();
		}

		/// <summary>
		/// Moving and resizing do nothing while the window is docked and collapsed.
		/// </summary>
		public override void moveWindow()
		{
		}

		public override void resizeWindow(System.Drawing.Point p, Point grabberOffset)
		{
		}

		public override Image[] getExpandIcon()
		{
			Image[] icons = new Image[]
			{
				ImageContainer.Instance[(ImageEnum)146],
				ImageContainer.Instance[(ImageEnum)145],
				ImageContainer.Instance[(ImageEnum)147]
			};
			return icons;
		}
	}
}

/*
 * Acts as the state object for a dialog window docked on the right and expanded; each transition
 * changes the window's geometry and returns the strategy for the next state from the window.
 * Collapsing and undocking save the current size or location on the window first, so a later state
 * can restore them.
 */
using System;
using System.Drawing;
using ImagesCPP;

namespace pelvavio.Windows.Forms.DialogWindowHelper
{
	public class DockedExpandedRight : StrategyRight
	{
		public DockedExpandedRight( DialogWindow dWindow)
		{
			_dWindow = dWindow;
		}
        public override DialogWindowStrategy expandCollapseWindow()
		{
            return collapseWindow();
		}
        public override DialogWindowStrategy dockUndockWindow()
		{
            // Saves the docked position before the window moves so it can be recorded for a return
            // to docking; the floating location is renewed before it is read.
            _dWindow.DockedLocation = _dWindow.Location;
            RenewFloatingLocationIfNecessary();
            _dWindow.Location = _dWindow.FloatingLocation;
			return _dWindow.getFloatingExpanded();
		}
        public override DialogWindowStrategy dockWindow()
        {
            // Already docked, so the state stays unchanged.
            return this;
        }
        public override DialogWindowStrategy undockWindow()
        {
            return dockUndockWindow();
        }
        public override DialogWindowStrategy collapseWindow()
		{
            // Stores the current size before shrinking; resizeWindow also reads ExpandedSize.
            _dWindow.ExpandedSize = _dWindow.Size;
            // Keeps the right edge fixed, e.g. Right 800 with collapsed width 30 gives left 770,
            // height unchanged.
            _dWindow.Bounds = new Rectangle( new Point( _dWindow.Right - _dWindow.CollapsedSize.Width, _dWindow.Top), new Size ( _dWindow.CollapsedSize.Width, _dWindow.Height));
			return _dWindow.getDockingCollapsed();
		}
		public override DialogWindowStrategy expandWindow()
		{
			return this;
		}
		public override void moveWindow()
		{

		}
		/// <summary>
		/// Keeps the right edge against the docking side: the pointer carries the left edge, so
		/// the width grows by as much as the pointer moved left of where the grip was taken.
		/// </summary>
		public override void resizeWindow(Point p, Point grabberOffset)
		{
			int right = _dWindow.Right;
			int width = Math.Max(_dWindow.MinSize.Width, _dWindow.ExpandedSize.Width + right + grabberOffset.X - p.X);
			// Height follows the pointer below the top edge, never under MinSize.Height.
			int height = Math.Max(_dWindow.MinSize.Height, p.Y - grabberOffset.Y - _dWindow.Top);
			_dWindow.Bounds = new Rectangle(right - width, _dWindow.Top, width, height);
		}
		public override Image[] getExpandIcon()
		{
            // Returns three corner-right images in this fixed order.
            Image[] img = { ImageContainer.Instance[ImageEnum._ico_corner_right_BT],
				            ImageContainer.Instance[ImageEnum._ico_corner_right_AT],
				            ImageContainer.Instance[ImageEnum._ico_corner_right_RL], };
			return img;
		}
	}
}

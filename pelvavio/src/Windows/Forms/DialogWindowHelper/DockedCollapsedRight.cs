using System.Drawing;


namespace pelvavio.Windows.Forms.DialogWindowHelper
{
     /// <summary>
    /// collapse strategy with docked back
    /// </summary>
    public class DockedCollapsedRight : StrategyRight
    {
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="dWindow">The dialog window object</param>
        public DockedCollapsedRight( DialogWindow dWindow )
        {
            _dWindow = dWindow;
        }

        /// <summary>
        /// expand collapse a window
        /// </summary>
        /// <returns>the new strategy</returns>
        public override DialogWindowStrategy expandCollapseWindow()
        {
           // A collapsed docked window can only expand, so toggling always expands.
           return this.expandWindow();
        }

        /// <summary>
        /// switches between dock or undock of a dialog window
        /// </summary>
        /// <returns>the new strategy</returns>
        public override DialogWindowStrategy dockUndockWindow()
        {
            int x, y;

            // Docked on the right, the collapsed window keeps its right edge; the docked location
            // is stored as where the expanded window's left edge would be, e.g. at X=900 with
            // expanded width 300 and collapsed width 40 it becomes 640.
            x = _dWindow.Location.X - (_dWindow.ExpandedSize.Width - _dWindow.CollapsedSize.Width);
            y = _dWindow.Location.Y;

            _dWindow.DockedLocation = new Point(x, y);

            // now set it's floating location below
            RenewFloatingLocationIfNecessary();
            
            // The docked location must be saved before the window is moved to its floating
            // location, since it is derived from the current location.
            _dWindow.Location = _dWindow.FloatingLocation;

            return _dWindow.getFloatingCollapsed();
        }

        /// <summary>
        /// try to dock a dialog window in the window
        /// </summary>
        /// <returns>the new strategy</returns>
        public override DialogWindowStrategy dockWindow()
        {
            // Already docked, so the same strategy is returned unchanged.
            return this;
        }

        /// <summary>
        /// undocks a window which is docked 
        /// </summary>
        /// <returns>the new strategy</returns>
        public override DialogWindowStrategy undockWindow()
        {
            return dockUndockWindow();
        }
        
        /// <summary>
        /// collapse the window
        /// </summary>
        /// <returns>the new strategy</returns>
        public override DialogWindowStrategy collapseWindow()
        {
            // Already collapsed, so collapsing keeps this strategy.
            return this;
        }

        /// <summary>
        /// expand the window
        /// </summary>
        /// <returns>the new strategy</returns>
        public override DialogWindowStrategy expandWindow()
        {
            // Only the user-expanded case sets the location; otherwise just the size changes, so
            // the left edge stays put.
            if (_dWindow.UserExpanded)
            {
                // The window grows to the left so its right edge stays against the docking side.
                _dWindow.Bounds = new Rectangle(new Point(
                    _dWindow.Right - _dWindow.ExpandedSize.Width,
                    _dWindow.Top), 
                    _dWindow.ExpandedSize);
            }
            else
            {
                // not possible to use the Bounds property of the dialog
                // region would be computed wrong
                _dWindow.Size = _dWindow.ExpandedSize;
            }

            return _dWindow.getDockingExpanded();
        }

        /// <summary>
        /// move a dialog window if header is clicked
        /// </summary>
        public override void moveWindow()
        {
        }
        
        /// <summary>
        /// resizes a dialog window by grabbing a rand within the
        /// dialog window
        /// </summary>
        /// <param name="p">moved position</param>
        /// <param name="grabberOffset">the grabber</param>
        public override void resizeWindow(Point p, Point grabberOffset)
        {
            // Resizing is ignored while docked and collapsed.
            return;
        }
        
        /// <summary>
        /// retrieves the image for the expand button in 
        /// the header of the dialog window
        /// </summary>
        /// <returns>the three images</returns>
        public override Image[] getExpandIcon()
        {
            // The order is normal, rollover, clicked.
            Image[] ico = new Image[3] { 
                ImagesCPP.ImageContainer.Instance[ImagesCPP.ImageEnum._ico_plus_BT], 
                ImagesCPP.ImageContainer.Instance[ImagesCPP.ImageEnum._ico_plus_RL], 
                ImagesCPP.ImageContainer.Instance[ImagesCPP.ImageEnum._ico_plus_AT] };
            return ico;
        }
    }
}

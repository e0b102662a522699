/*
 * Acts as one state object for a dialog window that is floating and expanded: each override either
 * returns itself where nothing changes or resizes the window and returns the next state the window
 * supplies. Collapsing leads to the floating collapsed state and docking leads to the docking
 * expanded state.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ImagesCPP;
using pelvavio.Win32;

namespace pelvavio.Windows.Forms.DialogWindowHelper
{
    public class FloatingExpandedLeft : StrategyLeft
    {
        public FloatingExpandedLeft(DialogWindow dWindow)
        {
            this._dWindow = dWindow;
        }
        public override DialogWindowStrategy expandCollapseWindow()
        {
            return collapseWindow();
        }
        public override DialogWindowStrategy dockUndockWindow()
        {
            // Records the current position as the floating location before the window is moved to
            // its docked location.
            _dWindow.FloatingLocation = _dWindow.Location;
            this.RenewFloatingLocationIfNecessary();
            int width = _dWindow.Size.Width;
            // The docked width passes through CheckMaxWidth, while the height stays unchanged.
            int newWidth = CheckMaxWidth(width);
            _dWindow.Bounds = new Rectangle(_dWindow.DockedLocation,
                new System.Drawing.Size(newWidth, _dWindow.Height));
            return _dWindow.getDockingExpanded();
        }
        public override DialogWindowStrategy dockWindow()
        {
            return dockUndockWindow();
        }
        public override DialogWindowStrategy undockWindow()
        {
            return this;
        }
        public override DialogWindowStrategy collapseWindow()
        {
            // Stores the expanded size before shrinking, so the window keeps it.
            _dWindow.ExpandedSize = _dWindow.Size;
            _dWindow.Size = _dWindow.CollapsedSize;
            return _dWindow.getFloatingCollapsed();
        }
        public override DialogWindowStrategy expandWindow()
        {
            return this;
        }
        public override void moveWindow()
        {
            // Releasing mouse capture and then sending a caption left-button-down makes Windows
            // run its own drag-move.
            User32.ReleaseCapture();
            User32.SendMessage(_dWindow.Handle, WM_NCLBUTTONDOWN, (IntPtr)HTCAPTION, IntPtr.Zero);
        }
        public override System.Drawing.Image[] getExpandIcon()
        {
            Image[] imgs = {
                ImageContainer.Instance[ImageEnum._ico_plus_BT], 
                ImageContainer.Instance[ImageEnum._ico_minus_BT],
                ImageContainer.Instance[ImageEnum._ico_plus_AT]};
            return imgs;
        }
    }
}

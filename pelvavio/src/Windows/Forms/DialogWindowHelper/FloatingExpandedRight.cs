/*
 * Floating, expanded state of a right-side dialog: each transition saves the window's current
 * location or size, applies the stored one and returns the next state object from the window,
 * while transitions that change nothing return this.
 */
using System;
using System.Drawing;
using ImagesCPP;
using pelvavio.Win32;

namespace pelvavio.Windows.Forms.DialogWindowHelper
{
    public class FloatingExpandedRight : StrategyRight
    {
        public FloatingExpandedRight(DialogWindow dWindow)
        {
            _dWindow = dWindow;
        }

        public override DialogWindowStrategy expandCollapseWindow()
        {
            return collapseWindow();
        }

        public override DialogWindowStrategy dockUndockWindow()
        {
            // The floating position is stored on the window before the docked location replaces
            // it.
            _dWindow.FloatingLocation = _dWindow.Location;
            _dWindow.Location = _dWindow.DockedLocation;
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
            // The expanded size is stored before the collapsed size replaces it.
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
            _dWindow.Moved = true;
            // Capture is released first so the system can take the mouse; hit-test 2 (HTCAPTION)
            // makes Windows drag the window as if by its title bar.
            User32.ReleaseCapture();
            User32.SendMessage(_dWindow.Handle, User32.WM_NCLBUTTONDOWN, (IntPtr) 2,
                               IntPtr.Zero);
        }

        public override Image[] getExpandIcon()
        {
            // A new three-image array is built on each call.
            var buttons = new[] {
ImageContainer.Instance[ImageEnum._ico_minus_BT]
, ImageContainer.Instance[ImageEnum._ico_minus_RL]
, ImageContainer.Instance[ImageEnum._ico_minus_AT]
};
            return buttons;
        }
    }
}

using System;
using System.Drawing;
using pelvavio.Win32;
using ImagesCPP;

namespace pelvavio.Windows.Forms.DialogWindowHelper
{
    /// <summary>
    /// Strategy class for Diaolog windows
    /// </summary>
    public class FloatingCollapsedRight : StrategyRight
    {

        ///Constructor
        public FloatingCollapsedRight(DialogWindow dWindow)
        {
            _dWindow = dWindow;
        }

        /// <summary>
        /// Expand or collapse window
        /// </summary>
        public override DialogWindowStrategy expandCollapseWindow()
        {
            return expandWindow();
        }

        /// <summary>
        ///  Dock or undock window
        /// </summary>
        public override DialogWindowStrategy dockUndockWindow()
        {
            //save old position
            _dWindow.FloatingLocation = _dWindow.Location;
            //restore position when docked
            _dWindow.Location = new Point(_dWindow.DockedLocation.X + (_dWindow.ExpandedSize.Width - _dWindow.CollapsedSize.Width), _dWindow.DockedLocation.Y);
            // The collapsed panel is anchored at its right edge, so shifting the docked X by the
            // width difference keeps that edge in place. Example: expanded width 300, collapsed
            // 40, docked X 100 gives X 360.
            return _dWindow.getDockingCollapsed();
        }

        public override DialogWindowStrategy dockWindow()
        {
            return dockUndockWindow();
        }

        public override DialogWindowStrategy undockWindow()
        {
            // Already floating, so undocking leaves the state unchanged.
            return this;
        }

        public override DialogWindowStrategy collapseWindow()
        {
            return this;
        }

        public override DialogWindowStrategy expandWindow()
        {
            _dWindow.Size = _dWindow.ExpandedSize;
            // Size is set before switching strategy so the new expanded state starts with the
            // expanded dimensions.
            return _dWindow.getFloatingExpanded();
        }

        #region implements abstract methods

        /// <summary>
        /// Provide dragging window functionality
        /// </summary>
        public override void moveWindow()
        {
            // Capture must be released first, or the window keeps mouse input and the caption
            // message below does not start a drag.
            User32.ReleaseCapture();
            // Reporting a left-button press on the caption hands dragging to Windows, which moves
            // the window until the button is released.
            User32.SendMessage(_dWindow.Handle, (int)Msgs.WM_NCLBUTTONDOWN, new IntPtr((int)HitTest.HTCAPTION), IntPtr.Zero);
        }

        /// <summary>
        /// Resize window by dragging border.
        /// Does not support if docked to the right
        /// </summary>
        public override void resizeWindow(Point p, Point grabberOffset)
        {
           
        }

        public override Image[] getExpandIcon()
        {
            // Order is up, down, current.
            Image[] icons = { ImageContainer.Instance[ImageEnum.twirler_up],
                              ImageContainer.Instance[ImageEnum.twirler_down],
                              ImageContainer.Instance[ImageEnum.twirler_left] };
            return icons;
        }
        #endregion
    }
}

/*
 * Floating, collapsed state of a dialog window: each operation changes the window's size or
 * location and returns the strategy the window should switch to, taken from the window's own
 * getters. Collapse and undock requests keep this state and resizing does nothing.
 */
using System;
using System.Drawing;
using System.Runtime.Remoting;
using System.Windows.Forms;
using pelvavio.Win32;
using ImagesCPP;

namespace pelvavio.Windows.Forms.DialogWindowHelper
{
    public class FloatingCollapsedLeft : StrategyLeft
    {
        public FloatingCollapsedLeft(DialogWindow dWindow)
        {
            this._dWindow = dWindow;
        }

        public override DialogWindowStrategy expandCollapseWindow()
        {
            // Expanded size is set first so the edge check uses the expanded width; e.g. screen
            // width 1920, width 400 at X 1700 gives X 1520, Y unchanged.
            this._dWindow.Size = this._dWindow.ExpandedSize;

            if (SystemInformation.VirtualScreen.Width < this._dWindow.Size.Width + this._dWindow.Location.X)
            {
                this._dWindow.Bounds = new Rectangle(new Point(SystemInformation.VirtualScreen.Width - this._dWindow.Size.Width, this._dWindow.Location.Y), this._dWindow.Size);
            }

            return this._dWindow.getFloatingExpanded();
        }

        public override DialogWindowStrategy dockUndockWindow()
        {
            // The floating position is saved before jumping to the docked spot, so a later undock
            // can return here.
            this._dWindow.FloatingLocation = this._dWindow.Location;
            this._dWindow.Location = this._dWindow.DockedLocation;
            return this._dWindow.getDockingCollapsed();
        }

        public override DialogWindowStrategy dockWindow()
        {
            return this.dockUndockWindow();
        }

        public override DialogWindowStrategy undockWindow()
        {
            return this;
        }

        public override DialogWindowStrategy collapseWindow()
        {
            return this;
        }

        public override DialogWindowStrategy expandWindow()
        {
            // Unlike expandCollapseWindow, this does not pull the window back onto the screen.
            this._dWindow.Size = this._dWindow.ExpandedSize;
            return this._dWindow.getFloatingExpanded();
        }

        public override void moveWindow()
        {
            // Mouse capture is released before the message is sent to the window handle.
            User32.ReleaseCapture();
            User32.SendMessage(this._dWindow.Handle, 0xA1, (IntPtr)0x2, IntPtr.Zero);
        }

        public override void resizeWindow(Point p, Point grabberOffset)
        {
        }

        public override Image[] getExpandIcon()
        {
            Image[] im = { ImageContainer.Instance[ImageEnum.twirler_down], ImageContainer.Instance[ImageEnum.twirler_right], ImageContainer.Instance[ImageEnum.twirler_up] };
            return im;
        }
    }
}

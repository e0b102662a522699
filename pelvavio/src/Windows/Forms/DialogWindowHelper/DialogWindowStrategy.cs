using System;
using System.Drawing;
using System.Windows.Forms;

namespace pelvavio.Windows.Forms.DialogWindowHelper
{
	/// <summary>
	/// One of a panel's four states (docked or floating, expanded or collapsed). Each transition
	/// changes the window and returns the strategy that becomes current.
	/// </summary>
	public abstract class DialogWindowStrategy
	{
		protected DialogWindow _dWindow;

		public abstract DialogWindowStrategy expandCollapseWindow();
		public abstract DialogWindowStrategy dockUndockWindow();
		public abstract DialogWindowStrategy dockWindow();
		public abstract DialogWindowStrategy undockWindow();
		public abstract DialogWindowStrategy collapseWindow();
		public abstract DialogWindowStrategy expandWindow();
		public abstract void moveWindow();
		public abstract Image[] getExpandIcon();

		/// <summary>
		/// Drags the lower right corner to p (screen coordinates, less the grabber's offset),
		/// never below the window's minimum size.
		/// </summary>
		public virtual void resizeWindow(Point p, Point grabberOffset)
		{
			int width = Math.Max(_dWindow.MinSize.Width, p.X - grabberOffset.X - _dWindow.Left);
			int height = Math.Max(_dWindow.MinSize.Height, p.Y - grabberOffset.Y - _dWindow.Top);
			_dWindow.Size = new Size(width, height);
		}

		/// <summary>
		/// A floating location that lies off every screen, after a screen was removed, is moved
		/// back onto the primary one.
		/// </summary>
		protected void RenewFloatingLocationIfNecessary()
		{
			Rectangle floating = new Rectangle(_dWindow.FloatingLocation, _dWindow.Size);
			foreach (Screen screen in Screen.AllScreens)
				if (screen.WorkingArea.IntersectsWith(floating))
					return;
			Rectangle primary = Screen.PrimaryScreen.WorkingArea;
			_dWindow.FloatingLocation = new Point(primary.Left + 40, primary.Top + 40);
		}
	}

	/// <summary>The states of a panel that collapses against the left side.</summary>
	public abstract class StrategyLeft : DialogWindowStrategy
	{
		protected const int WM_NCLBUTTONDOWN = 0xA1;
		protected const int HTCAPTION = 0x2;

		/// <summary>A docked panel takes at most a third of the main window's width.</summary>
		protected int CheckMaxWidth(int width)
		{
			System.Windows.Forms.Form owner = _dWindow.Owner;
			if (owner == null)
				return width;
			return Math.Max(_dWindow.MinSize.Width, Math.Min(width, owner.ClientSize.Width / 3));
		}
	}

	/// <summary>The states of a panel that collapses against the right side.</summary>
	public abstract class StrategyRight : DialogWindowStrategy
	{
	}
}

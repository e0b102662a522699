using System;
using System.Drawing;
using System.Windows.Forms;
using pelvavio.Base.Workspaces;
using pelvavio.Controller;
using pelvavio.Windows.Forms.DialogWindowHelper;

namespace pelvavio.Windows.Forms
{
	public enum DialogWindowDockingPosition { Left, Right }

	public enum DialogWindowDisplayState { Expand, Collapse }

	public enum DialogWindowDockingState { Docking, Floating }

	/// <summary>
	/// A panel: a borderless top-level form owned by the main window, with a header (title,
	/// expand/collapse and dock/undock buttons; dragging it moves a floating panel), the content
	/// and, unless noResizer, a resize grip. Its four states are strategies; the current one
	/// carries out every change. The layout is kept in Stickinator under the ScreenComponent.
	/// </summary>
	public abstract class DialogWindow : Form
	{
		private const int HeaderHeight = 18;

		protected DialogWindowStrategy _floatingCollapsed;
		protected DialogWindowStrategy _floatingExpanded;
		protected DialogWindowStrategy _dockedCollapsed;
		protected DialogWindowStrategy _dockedExpanded;
		protected DialogWindowStrategy _current;
		protected Size _collapsedSize = new Size(18, 18);
		protected Panel _dialogContent = new Panel();

		private DialogWindowDockingPosition _dockPosition;
		private DialogWindowDisplayState _displayState;
		private DialogWindowDockingState _dockState;
		private Panel _header = new Panel();
		private PictureBox _expandButton = new PictureBox();
		private Button _dockButton = new Button();
		private Point _grabberOffset;
		// The size the panel has on a first start, before any remembered layout is applied.
		private Size _firstSize;

		public Size ExpandedSize;
		public Point DockedLocation;
		public Point FloatingLocation;
		public bool UserExpanded;
		public bool Moved;
		public Size MinSize;

		protected DialogWindow(string name, DialogWindowDockingPosition dockPosition, DialogWindowDisplayState displayState, DialogWindowDockingState dockState, bool noResizer)
		{
			Text = name;
			_dockPosition = dockPosition;
			_displayState = displayState;
			_dockState = dockState;
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			BackColor = Color.FromArgb(48, 48, 48);
			ForeColor = Color.White;

			_header.Dock = DockStyle.Top;
			_header.Height = HeaderHeight;
			_header.BackColor = Color.FromArgb(32, 32, 32);
			Label title = new Label();
			title.Text = name;
			title.Dock = DockStyle.Fill;
			title.TextAlign = ContentAlignment.MiddleLeft;
			_expandButton.Dock = DockStyle.Left;
			_expandButton.Width = HeaderHeight;
			_expandButton.Height = HeaderHeight;
			_expandButton.SizeMode = PictureBoxSizeMode.CenterImage;
			_expandButton.Name = "ExpandButton";
			_expandButton.MouseEnter += new EventHandler(_expandButton_MouseEnter);
			_expandButton.MouseLeave += new EventHandler(_expandButton_MouseLeave);
			_expandButton.MouseDown += new MouseEventHandler(_expandButton_MouseDown);
			_expandButton.Click += new EventHandler(_expandButton_Click);
			_dockButton.Dock = DockStyle.Right;
			_dockButton.Width = HeaderHeight;
			_dockButton.Height = HeaderHeight;
			_dockButton.FlatStyle = FlatStyle.Flat;
			_dockButton.Name = "DockButton";
			_dockButton.Click += new EventHandler(_dockButton_Click);
			title.MouseDown += new MouseEventHandler(title_MouseDown);
			_header.Controls.Add(title);
			_header.Controls.Add(_expandButton);
			_header.Controls.Add(_dockButton);

			_dialogContent.Dock = DockStyle.Fill;
			Controls.Add(_dialogContent);
			if (!noResizer)
			{
				Panel grip = new Panel();
				grip.Dock = DockStyle.Bottom;
				grip.Height = 6;
				grip.Cursor = System.Windows.Forms.Cursors.SizeNWSE;
				grip.MouseDown += new MouseEventHandler(grip_MouseDown);
				grip.MouseMove += new MouseEventHandler(grip_MouseMove);
				grip.MouseUp += new MouseEventHandler(grip_MouseUp);
				Controls.Add(grip);
			}
			Controls.Add(_header);

			createFloatingCollapsed();
			createFloatingExpanded();
			createDockingCollapsed();
			createDockingExpanded();
		}

		private void _expandButton_MouseEnter(object sender, EventArgs e)
		{
			_expandButton.Image = _current.getExpandIcon()[1];
		}

		private void _expandButton_MouseLeave(object sender, EventArgs e)
		{
			_expandButton.Image = _current.getExpandIcon()[0];
		}

		private void _expandButton_MouseDown(object sender, MouseEventArgs e)
		{
			_expandButton.Image = _current.getExpandIcon()[2];
		}

		private void _expandButton_Click(object sender, EventArgs e)
		{
			UserExpanded = true;
			expandCollapseWindow();
		}

		private void _dockButton_Click(object sender, EventArgs e)
		{
			dockUndockWindow();
		}

		private void title_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
				_current.moveWindow();
		}

		private void grip_MouseDown(object sender, MouseEventArgs e)
		{
			Control grip = (Control)sender;
			_grabberOffset = new Point(e.X - grip.Width, e.Y - grip.Height);
		}

		private void grip_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
				resizeWindow(((Control)sender).PointToScreen(e.Location));
		}

		private void grip_MouseUp(object sender, MouseEventArgs e)
		{
			EndResize();
		}

		public abstract ScreenComponent ScreenComponent { get; }

		public abstract void createFloatingCollapsed();
		public abstract void createFloatingExpanded();
		public abstract void createDockingCollapsed();
		public abstract void createDockingExpanded();

		public DialogWindowStrategy getFloatingCollapsed() { return _floatingCollapsed; }
		public DialogWindowStrategy getFloatingExpanded() { return _floatingExpanded; }
		public DialogWindowStrategy getDockingCollapsed() { return _dockedCollapsed; }
		public DialogWindowStrategy getDockingExpanded() { return _dockedExpanded; }

		public Size CollapsedSize
		{
			get { return _collapsedSize; }
			set { _collapsedSize = value; }
		}

		public bool IsDocked
		{
			get { return _current == _dockedCollapsed || _current == _dockedExpanded; }
		}

		public bool IsCollapsed
		{
			get { return _current == _dockedCollapsed || _current == _floatingCollapsed; }
		}

		public DialogWindowDockingPosition DockingPosition
		{
			get { return _dockPosition; }
		}

		public void expandCollapseWindow() { Apply(_current.expandCollapseWindow()); }
		public void dockUndockWindow() { Apply(_current.dockUndockWindow()); }
		public void resizeWindow(Point p)
		{
			_current.resizeWindow(p, _grabberOffset);
			Save();
		}

		/// <summary>The resized panel keeps its size when expanded; the panels below it re-lay.</summary>
		public void EndResize()
		{
			if (!IsCollapsed)
				ExpandedSize = Size;
			((MainWindow)Owner).PlacePanels(false);
		}

		private void Apply(DialogWindowStrategy strategy)
		{
			_current = strategy;
			_expandButton.Image = _current.getExpandIcon()[0];
			// A collapsed strip is as wide as one button: its header stacks the two.
			_header.Height = IsCollapsed ? 2 * HeaderHeight : HeaderHeight;
			_expandButton.Dock = IsCollapsed ? DockStyle.Top : DockStyle.Left;
			_dockButton.Dock = IsCollapsed ? DockStyle.Bottom : DockStyle.Right;
			Save();
			// The strategy moved the panel before it became current: those who follow its
			// place see the new state only now.
			OnLocationChanged(EventArgs.Empty);
		}

		private string Key(string value)
		{
			return "Window." + ScreenComponent + "." + value;
		}

		/// <summary>
		/// Takes the remembered layout, or the constructor's states where none is kept, and
		/// places the panel; docked against edge, a point on the main window's inner edge.
		/// </summary>
		public void Restore(Point edge)
		{
			Stickinator settings = Stickinator.getInstance();
			bool docked = settings.GetValue(Key("Docked")) == "" ? _dockState == DialogWindowDockingState.Docking : settings.GetValue(Key("Docked")) == "True";
			bool collapsed = settings.GetValue(Key("Collapsed")) == "" ? _displayState == DialogWindowDisplayState.Collapse : settings.GetValue(Key("Collapsed")) == "True";
			if (_firstSize.IsEmpty)
				_firstSize = Size;
			ExpandedSize = new Size(settings.GetInteger(Key("Width"), _firstSize.Width), settings.GetInteger(Key("Height"), _firstSize.Height));
			Point dockedLocation = AgainstEdge(edge);
			FloatingLocation = new Point(settings.GetInteger(Key("X"), dockedLocation.X + 40), settings.GetInteger(Key("Y"), dockedLocation.Y + 40));
			DockedLocation = dockedLocation;
			Size = collapsed ? _collapsedSize : ExpandedSize;
			_current = docked ? (collapsed ? _dockedCollapsed : _dockedExpanded) : (collapsed ? _floatingCollapsed : _floatingExpanded);
			Location = docked ? DockedPlace() : FloatingLocation;
			Apply(_current);
		}

		/// <summary>Follows the main window: a docked panel moves with its edge.</summary>
		public void UpdateDockedLocation(Point edge)
		{
			DockedLocation = AgainstEdge(edge);
			if (IsDocked)
				Location = DockedPlace();
		}

		// The expanded panel's top left corner when it lies against the edge.
		private Point AgainstEdge(Point edge)
		{
			return _dockPosition == DialogWindowDockingPosition.Right ? new Point(edge.X - ExpandedSize.Width, edge.Y) : edge;
		}

		// A collapsed panel docked on the right keeps its right edge where the expanded one has it.
		private Point DockedPlace()
		{
			if (_current == _dockedCollapsed && _dockPosition == DialogWindowDockingPosition.Right)
				return new Point(DockedLocation.X + ExpandedSize.Width - _collapsedSize.Width, DockedLocation.Y);
			return DockedLocation;
		}

		private void Save()
		{
			Stickinator settings = Stickinator.getInstance();
			settings.SetValue(Key("Docked"), IsDocked.ToString());
			settings.SetValue(Key("Collapsed"), IsCollapsed.ToString());
			Size expanded = IsCollapsed ? ExpandedSize : Size;
			settings.SetValue(Key("Width"), expanded.Width.ToString());
			settings.SetValue(Key("Height"), expanded.Height.ToString());
			Point floating = IsDocked ? FloatingLocation : Location;
			settings.SetValue(Key("X"), floating.X.ToString());
			settings.SetValue(Key("Y"), floating.Y.ToString());
		}

		protected override void OnLocationChanged(EventArgs e)
		{
			base.OnLocationChanged(e);
			if (_current != null && !IsDocked)
				Save();
		}
	}
}

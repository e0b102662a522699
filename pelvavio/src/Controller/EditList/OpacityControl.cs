/*
 * Shows a collapsible edit-list row for a filter component's opacity setting. A 25-pixel header
 * strip holds delete, revert, checkbox, label and twirler controls, above a child area. Checkbox
 * and twirler clicks go to the view manager. Rebuild then recreates the opacity editor from the
 * model's expanded flag, resizes the row, and calls Reload to sync the controls from the model.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using pelvavio.Controller;
using pelvavio.Windows.Forms;

using pelvavio.Editlist;

using CheckBox = pelvavio.Windows.Forms.CheckBox;
using Label = pelvavio.Windows.Forms.Label;
using Button = pelvavio.Windows.Forms.Button;

namespace pelvavio.Controller.EditList
{
	internal class OpacityControl : SimpleContentControl
	{
		#region Constructors
		public OpacityControl(EditListViewManager viewManager, IEditListComponentWrapper component)
			: base(viewManager, component)
		{
			InitializeComponent();
			Rebuild();
		}
		#endregion

		/// <summary>
		/// Header controls are placed right to left from the current width: the checkbox is 20 px
		/// from the right, the label is sized to its text, and the twirler sits left of the label.
		/// </summary>
		private void InitializeComponent()
		{
			// We need to store the side at the start even if we are not yet connected to any parent 
			// (since when we are connected to a parent, it will take precedence over our sides)
			this.Size = new Size(this.Width,25);

			this.Dock = DockStyle.Top;


			// Init own controls
			_myControls = new ContentControl();
			_myControls.Dock = DockStyle.Top;
			_myControls.Height = 25;
			_myControls.BackColor = this.BackColor;
			_myControls.Click += new EventHandler(_myControls_Click);
			_myControls.DoubleClick += new EventHandler(_myControls_DoubleClick);
			_myControls.Paint += new PaintEventHandler(_myControls_Paint);
			_myControls.Text = _component.Name;

			_childrenControls = new ContentControl();
			_childrenControls.Dock = DockStyle.Bottom;
			_childrenControls.Height = 0;

			this.Controls.AddRange(new Control[]{_childrenControls, _myControls});

			// Checkbox
			_checkBox = new CheckBox(true);
			_checkBox.Location = new Point(this.Width - 20, 5);
			_checkBox.Anchor = AnchorStyles.Top;
			_checkBox.Size = new Size(16, 16);
			_checkBox.BackColor = Color.Transparent;
			_checkBox.Click += new EventHandler(_checkbox_Click);
			_checkBox.TooltipText = Languages.Language.Instance.getStringForId("@Application.ToolTip.EditList.TurnOpacityOn");

			// Label
			_label = new Label();
			_label.Text = Languages.Language.Instance.getStringForId("@Application.EditList.Opacity");
			_label.Width = Label.NeededWidth(_label.Text,FontCollection.Arial11pxFont);
			_label.Location = new Point(this.Width - 20 - 2 - _label.Width, 5);
			_label.BackColor = Color.Transparent;
			_label.Anchor = AnchorStyles.Top;

			// Twirler
			_twirl = new Twirler();
			_twirl.Location = new Point(_label.Left - 2 - 16, 5);
			_twirl.Anchor = AnchorStyles.Top;
			_twirl.BackColor = Color.Transparent;
			_twirl.twirlerStateChangedEvent += new Twirler.TwirlerStateChangedEvent(_twirl_twirlerStateChangedEvent);
			_twirl.TooltipText = Languages.Language.Instance.getStringForId("@Application.ToolTip.EditList.Opacity");

			// Revert
			_revert = new Button(BasicControl.s_revertImages[0],
				BasicControl.s_revertImages[1],
				BasicControl.s_revertImages[2],
				BasicControl.s_revertImages[3],
				false);
			_revert.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			_revert.Location = new Point(16, 4);
			_revert.Size = new Size(16,16);
			_revert.ButtonWithBorder = false;
			_revert.Visible = false;
			_revert.Click += new EventHandler(_myControls_Revert);

			// Delete
			_delete = new Button(BasicControl.s_deleteImages[0],
				BasicControl.s_deleteImages[1],
				BasicControl.s_deleteImages[2],
				BasicControl.s_deleteImages[3],
				false);
			_delete.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			_delete.Location = new Point(32, 4);
			_delete.Size = new Size(16,16);
			_delete.ButtonWithBorder = false;
			_delete.Visible = false;
			_delete.Click += new EventHandler(_myControls_Delete);

			_myControls.Controls.AddRange(new Control[]{_delete,_revert, _checkBox, _label, _twirl});
		}




		#region Drawing
		private void _myControls_Paint(object sender, PaintEventArgs e)
		{
			int vsbw = SystemInformation.VerticalScrollBarWidth;
			// The separator starts at x=16 and stops short of the vertical scrollbar width plus 3
			// pixels.
			e.Graphics.DrawLine(LineTop(),16,0,_myControls.Width - vsbw - 2 - 1,0);
		}
		#endregion




		#region Events
		private void _twirl_twirlerStateChangedEvent(object sender, bool open)
		{
			_viewManager.Component_OpacityTwirler(this);
		}

		private void _checkbox_Click(object sender, EventArgs e)
		{
			_viewManager.Component_OpacityCheckbox(this);
		}
		#endregion


		public override void Reload()
		{
			// This cast throws InvalidCastException if the component is not an
			// EditListModelFilterWrapper.
			EditListModelFilterWrapper model = (EditListModelFilterWrapper)_component;
			_checkBox.Checked = model.OpacityOn;
			_twirl.TwirlerState = model.OpacityExpanded;
			foreach(Control c in _childrenControls.Controls)
				if (c is IFilterControl)
					((IFilterControl)c).UpdateContent();

			Repaint();
		}

		public override void Rebuild()
		{
			EditListModelFilterWrapper model = (EditListModelFilterWrapper)_component;

			this.SuspendLayout();


			// Active control child - OpacityGui
			if (model.OpacityExpanded) {
				_childrenControls.SuspendLayout();
				_childrenControls.Controls.Clear();
				OpacityGui activeControl = FilterControlContainer.CreateOpacityFilterContainer(_viewManager,_component as EditListModelFilterWrapper) as OpacityGui;
				// If the factory's result is not an OpacityGui, the child area stays empty and
				// keeps its previous height.
				if (activeControl != null) {
					activeControl.Dock = DockStyle.Top;
					activeControl.BackColor = Color.Transparent;
					activeControl.Size = model.OpacityDialogSize;
					activeControl.Click += new EventHandler(_myControls_Click);
					activeControl.DoubleClick += new EventHandler(_myControls_DoubleClick);
					_childrenControls.Controls.Add(activeControl);
					_childrenControls.Height = activeControl.Height;
				}
				_childrenControls.ResumeLayout();
			}
			else {
				// Collapsed: the editor goes and the child area closes.
				_childrenControls.Controls.Clear();
				_childrenControls.Height = 0;
			}


			// Make the control fit
			this.Height = _myControls.Height + _childrenControls.Height;

			this.ResumeLayout();

			// Reload runs last, so the checkbox and twirler match the model after layout.
			Reload();
		}

	}
}

/*
 * The manager owns a scrolling panel placed in the host and rebuilds its content whenever the
 * photo changes or a structural action arrives. Each filter becomes a FilterEntry paired with an
 * OpacityControl, and all of them are docked to the top. Entries call back into the manager to
 * select, delete or toggle opacity; a delete goes through the photo's EditListController, whose
 * returned actions come back into updateView. A FilterEntry opens the panel built by
 * FilterControlContainer when its twirler opens, and keeps its checkbox in step with the filter's
 * "pelvavio.Enabled" parameter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ImagesCPP;
using pelvavio.Controller.Factory;
using pelvavio.Editlist;
using pelvavio.Interface;
using pelvavio.Interface.Types;
using pelvavio.Windows.Forms;

using CheckBox = pelvavio.Windows.Forms.CheckBox;
using Label = pelvavio.Windows.Forms.Label;
using Button = pelvavio.Windows.Forms.Button;

namespace pelvavio.Controller.EditList
{
    /// <summary>
    /// The edit list panel's content: for each filter of the active photo's chain an entry and
    /// its opacity row. The photo's EditListController makes the changes; the actions it
    /// returns are applied here.
    /// </summary>
    public class EditListViewManager
    {
        private Panel _list = new Panel();
        private Photo _photo;
        /// <summary>
        /// Cleared by ShowPhoto, set by a click or by an Added action.
        /// </summary>
        private IEditListComponentWrapper _selected;

        public EditListViewManager(Control host)
        {
            _list.Dock = DockStyle.Fill;
            _list.AutoScroll = true;
            _list.Name = "EditList";
            host.Controls.Add(_list);
        }

        /// <summary>The entry last clicked, null when none is.</summary>
        public IEditListComponentWrapper SelectedComponent
        {
            get { return _selected; }
        }

        public void ShowPhoto(Photo photo)
        {
            _photo = photo;
            _selected = null;
            Rebuild();
        }

        /// <summary>
        /// Changed actions reload only the matching controls. Any other action rebuilds the whole
        /// list from the controller and stops, since the rebuild already shows the rest of the
        /// actions.
        /// </summary>
        public void updateView(List<EditListActionObjectWrapper> actions)
        {
            foreach (EditListActionObjectWrapper action in actions)
            {
                if (action.Action == EditListAction.Changed)
                {
                    foreach (Control c in _list.Controls)
                        if (((SimpleContentControl)c).Component == action.Component)
                            ((SimpleContentControl)c).Reload();
                }
                else
                {
                    // An added filter becomes the selection before the rebuild.
                    if (action.Action == EditListAction.Added)
                        _selected = action.Component;
                    Rebuild();
                    return;
                }
            }
        }

        private void Rebuild()
        {
            // Layout is suspended so that the many additions are laid out once.
            _list.SuspendLayout();
            _list.Controls.Clear();
            if (_photo != null)
            {
                // Docked to the top, the last added lies highest: the entries are added from the end.
                List<EditListModelFilterWrapper> components = _photo.EditListController.Components;
                // With components A, B and C, C's pair is added first and A's last, so A ends up
                // on top; within a pair the FilterEntry is added after its OpacityControl and sits
                // above it.
                for (int i = components.Count - 1; i >= 0; i--)
                {
                    _list.Controls.Add(new OpacityControl(this, components[i]));
                    _list.Controls.Add(new FilterEntry(this, components[i]));
                }
            }
            _list.ResumeLayout();
        }

        /// <summary>Ends an eyedropper or pipette pick that is under way.</summary>
        internal static void CancelColorPicker()
        {
            // Clearing PhotoView's pending pick ends any pick under way.
            PhotoView.PendingPick = null;
        }

        internal void Component_OpacityTwirler(OpacityControl control)
        {
            EditListModelFilterWrapper model = (EditListModelFilterWrapper)control.Component;
            // The expanded state is stored on the model, so it survives a full Rebuild of the
            // list.
            model.OpacityExpanded = !model.OpacityExpanded;
            // The row builds itself in the new state, open with the mixer or closed without it.
            control.Rebuild();
        }

        internal void Component_OpacityCheckbox(OpacityControl control)
        {
            EditListModelFilterWrapper model = (EditListModelFilterWrapper)control.Component;
            model.OpacityOn = !model.OpacityOn;
            // Toggling on or off only refreshes the row; its layout is not rebuilt.
            control.Reload();
        }

        internal void Component_Select(SimpleContentControl control)
        {
            _selected = control.Component;
        }

        internal void Component_Delete(SimpleContentControl control)
        {
            // RemoveFilter's returned actions go through updateView, where any action other than
            // Changed rebuilds the list.
            updateView(_photo.EditListController.RemoveFilter((EditListModelFilterWrapper)control.Component));
        }
    }

    /// <summary>The pictures of the edit list's buttons: normal, over, pressed, disabled.</summary>
    public class BasicControl : UserControl
    {
        /// <summary>
        /// The reset button uses the same image for the over and pressed states.
        /// </summary>
        internal static readonly Image[] s_revertImages =
        {
            ImageContainer.Instance[ImageEnum.elist_reset_BT], ImageContainer.Instance[ImageEnum.elist_reset_RL],
            ImageContainer.Instance[ImageEnum.elist_reset_RL], ImageContainer.Instance[ImageEnum.elist_reset_GY]
        };

        internal static readonly Image[] s_deleteImages =
        {
            ImageContainer.Instance[ImageEnum.elist_off_BT], ImageContainer.Instance[ImageEnum.elist_off_RL],
            ImageContainer.Instance[ImageEnum.elist_off_AT], ImageContainer.Instance[ImageEnum.elist_off_GY]
        };
    }

    /// <summary>A row of the edit list, or the area below it; it shows its Text.</summary>
    public class ContentControl : Panel
    {
        public ContentControl()
        {
            DoubleBuffered = true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The text starts at x=52, to the right of the checkbox at 4 and the twirler at 24;
            // NoPrefix shows an "&" literally instead of as a mnemonic.
            TextRenderer.DrawText(e.Graphics, Text, FontCollection.Arial11pxFont, new Point(52, 6), ForeColor, TextFormatFlags.NoPrefix);
        }
    }

    /// <summary>
    /// An entry of the edit list: a row of its own controls (_myControls) over the controls it
    /// opens (_childrenControls).
    /// </summary>
    internal abstract class SimpleContentControl : BasicControl
    {
        /// <summary>
        /// A single pen is shared by every entry.
        /// </summary>
        private static readonly Pen s_lineTop = new Pen(Color.FromArgb(90, 90, 90));

        protected EditListViewManager _viewManager;
        protected IEditListComponentWrapper _component;
        protected ContentControl _myControls;
        protected ContentControl _childrenControls;
        protected CheckBox _checkBox;
        protected Label _label;
        protected Twirler _twirl;
        protected Button _revert;
        protected Button _delete;

        protected SimpleContentControl(EditListViewManager viewManager, IEditListComponentWrapper component)
        {
            _viewManager = viewManager;
            _component = component;
        }

        public IEditListComponentWrapper Component
        {
            get { return _component; }
        }

        public abstract void Reload();

        public abstract void Rebuild();

        protected void Repaint()
        {
            // Passing true also invalidates the child controls.
            Invalidate(true);
        }

        protected Pen LineTop()
        {
            return s_lineTop;
        }

        protected void _myControls_Click(object sender, EventArgs e)
        {
            _viewManager.Component_Select(this);
        }

        protected void _myControls_DoubleClick(object sender, EventArgs e)
        {
            // A double click selects just as a single click does.
            _viewManager.Component_Select(this);
        }

        protected void _myControls_Revert(object sender, EventArgs e)
        {
        }

        protected void _myControls_Delete(object sender, EventArgs e)
        {
            _viewManager.Component_Delete(this);
        }
    }

    /// <summary>
    /// A filter's entry: whether it applies (the filter's pelvavio.Enabled), its name, the
    /// delete button and the twirler that opens its panel.
    /// </summary>
    internal class FilterEntry : SimpleContentControl
    {
        /// <summary>
        /// This is the filter parameter that holds on/off as the integer 1 or 0.
        /// </summary>
        private const string ENABLED = "pelvavio.Enabled";
        private FilterPanel _panel;

        public FilterEntry(EditListViewManager viewManager, EditListModelFilterWrapper component)
            : base(viewManager, component)
        {
            Dock = DockStyle.Top;
            _myControls = new ContentControl();
            _myControls.Dock = DockStyle.Top;
            // The row is 25 pixels high; the area below it stays at 0 until a panel opens.
            _myControls.Height = 25;
            _myControls.Text = component.Name;
            _myControls.Click += new EventHandler(_myControls_Click);
            _childrenControls = new ContentControl();
            _childrenControls.Dock = DockStyle.Top;
            _childrenControls.Height = 0;
            // The checkbox starts checked, and the Reload at the end of Rebuild sets the filter's
            // real state.
            _checkBox = new CheckBox(true);
            _checkBox.Location = new Point(4, 5);
            _checkBox.Size = new Size(16, 16);
            _checkBox.Checked = true;
            _checkBox.Name = "Enabled";
            _checkBox.Click += new EventHandler(_checkBox_Click);
            _twirl = new Twirler();
            _twirl.Location = new Point(24, 5);
            _twirl.Name = "Twirler";
            _twirl.twirlerStateChangedEvent += new Twirler.TwirlerStateChangedEvent(_twirl_twirlerStateChangedEvent);
            _delete = new Button(s_deleteImages[0], s_deleteImages[1], s_deleteImages[2], s_deleteImages[3], false);
            _delete.Size = new Size(16, 16);
            // Anchored to the right so the delete button follows the right edge when the entry is
            // resized.
            _delete.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _delete.Name = "Delete";
            _delete.Location = new Point(Width - 20, 5);
            _delete.Click += new EventHandler(_myControls_Delete);
            _myControls.Controls.AddRange(new Control[] { _checkBox, _twirl, _delete });
            // The children area is added before the row, so the row lies above it when both are
            // docked to the top.
            Controls.AddRange(new Control[] { _childrenControls, _myControls });
            Rebuild();
        }

        private void _checkBox_Click(object sender, EventArgs e)
        {
            IPMParameter parameter = new IPMParameter();
            parameter.Name = ENABLED;
            // Unchecking writes 0, which Reload reads as not enabled.
            parameter.Value.aInt = _checkBox.Checked ? 1 : 0;
            ((EditListModelFilterWrapper)_component).Filter.setParameter(parameter);
        }

        private void _twirl_twirlerStateChangedEvent(object sender, bool open)
        {
            Rebuild();
        }

        public override void Reload()
        {
            Filter filter = ((EditListModelFilterWrapper)_component).Filter;
            // A filter without the parameter applies.
            bool enabled = true;
            // If several parameters have this name, the last one wins.
            foreach (IPMParameter parameter in filter.getParameters())
                if (parameter.Name == ENABLED)
                    enabled = parameter.Value.aInt != 0;
            _checkBox.Checked = enabled;
            if (_panel != null)
                _panel.UpdateContent();
            Repaint();
        }

        /// <summary>Opens the filter's panel under the row while the twirler is open.</summary>
        public override void Rebuild()
        {
            // The panel is dropped on every rebuild and recreated from the filter only while the
            // twirler is open, so a closed entry holds no panel.
            _childrenControls.Controls.Clear();
            _panel = null;
            if (_twirl.TwirlerState)
            {
                _panel = FilterControlContainer.Create(((EditListModelFilterWrapper)_component).Filter);
                _childrenControls.Controls.Add(_panel);
            }
            // For example, a 25-pixel row over a 120-pixel panel gives an entry 145 pixels high,
            // and a closed entry stays at 25.
            _childrenControls.Height = _panel == null ? 0 : _panel.Height;
            Height = _myControls.Height + _childrenControls.Height;
            // Reload runs after the rebuild so the checkbox and the new panel show the filter's
            // current values.
            Reload();
        }
    }

    /// <summary>The opacity mixer of a filter.</summary>
    public class OpacityGui : FilterPanel
    {
    }

    /// <summary>Builds the panels the edit list opens.</summary>
    internal static class FilterControlContainer
    {
        internal static FilterPanel Create(Filter filter)
        {
            // The panel follows the layout the filter itself supplies.
            return FilterControlBuilder.Build<FilterPanel>(filter, filter.getLayout());
        }

        /// <summary>The opacity mixer of the filter, from OpacityMixer's layout.</summary>
        internal static Control CreateOpacityFilterContainer(EditListViewManager viewManager, EditListModelFilterWrapper model)
        {
            OpacityGui gui = FilterControlBuilder.Build<OpacityGui>(model.Filter, pelvavio.Controller.xml.OpacityMixer.OpacityMixerXML);
            // Only the first mixer built records its size on the model; later calls keep the
            // stored size.
            if (model.OpacityDialogSize.IsEmpty)
                model.OpacityDialogSize = gui.Size;
            return gui;
        }
    }
}

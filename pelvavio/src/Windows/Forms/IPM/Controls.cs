using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using pelvavio.Interface;
using pelvavio.Interface.Types;

namespace pelvavio.Windows.Forms
{
	/// <summary>An editor of a filter's values that shows them again when asked.</summary>
	public interface IFilterControl
	{
		void UpdateContent();
	}
}

namespace pelvavio.Windows.Forms.IPM
{
	/// <summary>
	/// How an IPM control keeps its value in its filter: a parameter of the control's name (or
	/// name.part), written when the user changes the control, each write one undo step.
	/// </summary>
	internal static class FilterValues
	{
		internal static void Write(Filter filter, string name, IPMParameterType type, int aInt, double aDouble, string[] aArray, double[] aVector)
		{
			if (filter == null || string.IsNullOrEmpty(name))
				return;
			IPMParameter parameter = new IPMParameter();
			parameter.Name = name;
			parameter.Type = type;
			parameter.Value.aInt = aInt;
			parameter.Value.aDouble = aDouble;
			parameter.Value.aArray = aArray;
			parameter.Value.aVector = aVector;
			filter.setParameter(parameter);
		}

		internal static void WriteInt(Filter filter, string name, int value)
		{
			Write(filter, name, IPMParameterType.pINT32, value, 0, null, null);
		}

		/// <summary>Removes a dynamic box's item and writes the remaining ones as name.value.</summary>
		internal static void RemoveItem(Filter filter, string name, System.Collections.IList items, int index)
		{
			items.RemoveAt(index);
			List<string> values = new List<string>();
			foreach (object item in items)
				values.Add(item.ToString());
			Write(filter, name + ".value", IPMParameterType.pARRAYSTRING, 0, 0, values.ToArray(), null);
		}

		/// <summary>False when the filter holds no value of that name yet.</summary>
		internal static bool TryRead(Filter filter, string name, out IPMParameter parameter)
		{
			parameter = default(IPMParameter);
			if (filter == null)
				return false;
			foreach (IPMParameter held in filter.getParameters())
				if (held.Name == name)
				{
					parameter = filter.getParameter(name);
					return true;
				}
			return false;
		}
	}

	public class Label : pelvavio.Windows.Forms.Label
	{
		public Filter Filter;
	}

	public class CheckBox : pelvavio.Windows.Forms.CheckBox, IFilterControl
	{
		public Filter Filter;
		private bool _updating;

		protected override void OnCheckedChanged(EventArgs e)
		{
			base.OnCheckedChanged(e);
			if (!_updating)
				FilterValues.WriteInt(Filter, Name, Checked ? 1 : 0);
		}

		public void UpdateContent()
		{
			IPMParameter p;
			_updating = true;
			Checked = FilterValues.TryRead(Filter, Name, out p) && p.Value.aInt != 0;
			_updating = false;
		}
	}

	/// <summary>
	/// A combo box on a filter. A dynamic one (Parameters) keeps its items and selection in the
	/// filter as name.value and name.selectedIndex; any other writes its selection as name.
	/// Parameter is a static box's starting selection.
	/// </summary>
	public class ComboBox : pelvavio.Windows.Forms.ComboBox, IFilterControl
	{
		public Filter Filter;
		public IPMParameter[] Parameters;
		public IPMParameter Parameter;
		public bool SuppressValueChangeEvents;
		private bool _deleteButton;
		private bool _updating;

		public void EnableDeleteButton(bool enable)
		{
			_deleteButton = enable;
		}

		public bool DeleteButtonEnabled
		{
			get { return _deleteButton; }
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (_updating || SuppressValueChangeEvents)
				return;
			FilterValues.WriteInt(Filter, Parameters != null ? Name + ".selectedIndex" : Name, SelectedIndex);
		}

		/// <summary>Delete removes the selected item of a box that allows it.</summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.KeyCode != Keys.Delete || !_deleteButton || SelectedIndex < 0)
				return;
			FilterValues.RemoveItem(Filter, Name, Items, SelectedIndex);
		}

		public void UpdateContent()
		{
			// A tab's selector is shown by its tab control.
			if (SuppressValueChangeEvents)
				return;
			IPMParameter p;
			_updating = true;
			if (Parameters != null)
			{
				if (FilterValues.TryRead(Filter, Name + ".value", out p) && p.Value.aArray != null)
				{
					Items.Clear();
					Items.AddRange(p.Value.aArray);
				}
				int index = FilterValues.TryRead(Filter, Name + ".selectedIndex", out p) ? p.Value.aInt : Parameters[0].Value.aInt;
				SelectedIndex = index < Items.Count ? index : -1;
			}
			else
			{
				int index = FilterValues.TryRead(Filter, Name, out p) ? p.Value.aInt : Parameter.Name != null ? Parameter.Value.aInt : (Items.Count > 0 ? 0 : -1);
				SelectedIndex = index < Items.Count ? index : -1;
			}
			_updating = false;
		}
	}

	/// <summary>A list box on a filter, kept as the combo box keeps its values.</summary>
	public class ListBox : pelvavio.Windows.Forms.ListBox, IFilterControl
	{
		public Filter Filter;
		public IPMParameter[] Parameters;
		public IPMParameter Parameter;
		public bool SuppressValueChangeEvents;
		private bool _updating;

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (!_updating && !SuppressValueChangeEvents)
				FilterValues.WriteInt(Filter, Parameters != null ? Name + ".selectedIndex" : Name, SelectedIndex);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.KeyCode != Keys.Delete || !DeleteButtonEnabled || SelectedIndex < 0)
				return;
			FilterValues.RemoveItem(Filter, Name, Items, SelectedIndex);
		}

		public void UpdateContent()
		{
			IPMParameter p;
			_updating = true;
			if (Parameters != null && FilterValues.TryRead(Filter, Name + ".value", out p) && p.Value.aArray != null)
			{
				Items.Clear();
				Items.AddRange(p.Value.aArray);
			}
			int index = FilterValues.TryRead(Filter, Parameters != null ? Name + ".selectedIndex" : Name, out p) ? p.Value.aInt
				: Parameters != null ? Parameters[0].Value.aInt : Parameter.Value.aInt;
			SelectedIndex = index < Items.Count ? index : -1;
			_updating = false;
		}
	}

	/// <summary>A text field on a filter; the text is written when the field is left.</summary>
	public class TextBox : pelvavio.Windows.Forms.TextBox, IFilterControl
	{
		public Filter Filter;

		protected override void OnValidated(EventArgs e)
		{
			base.OnValidated(e);
			FilterValues.Write(Filter, Name, IPMParameterType.pARRAYSTRING, 0, 0, new[] { Text }, null);
		}

		public void UpdateContent()
		{
			IPMParameter p;
			if (FilterValues.TryRead(Filter, Name, out p) && p.Value.aArray != null && p.Value.aArray.Length > 0)
				Text = p.Value.aArray[0];
		}
	}

	public class DoubleTextBox : pelvavio.Windows.Forms.DoubleTextBox, IFilterControl
	{
		public Filter Filter;

		protected override void OnValidated(EventArgs e)
		{
			base.OnValidated(e);
			FilterValues.Write(Filter, Name, IPMParameterType.pDOUBLE, 0, Value, null, null);
		}

		public void UpdateContent()
		{
			IPMParameter p;
			if (FilterValues.TryRead(Filter, Name, out p))
				Value = p.Value.aDouble;
		}
	}

	public class IntegerTextBox : pelvavio.Windows.Forms.IntegerTextBox, IFilterControl
	{
		public Filter Filter;

		protected override void OnValidated(EventArgs e)
		{
			base.OnValidated(e);
			FilterValues.WriteInt(Filter, Name, Value);
		}

		public void UpdateContent()
		{
			IPMParameter p;
			if (FilterValues.TryRead(Filter, Name, out p))
				Value = p.Value.aInt;
		}
	}

	/// <summary>A button on a filter: each click is written as the count of clicks.</summary>
	public class Button : pelvavio.Windows.Forms.Button
	{
		public Filter Filter;
		private int _clicks;

		public bool PlainButton
		{
			get { return !ButtonWithBorder; }
			set { ButtonWithBorder = !value; }
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			FilterValues.WriteInt(Filter, Name, ++_clicks);
		}
	}

	public class RadioButton : pelvavio.Windows.Forms.RadioButton
	{
		public Filter Filter;
		public int RadioButtonIndex;
		public bool SuppressValueChangeEvents;

		protected override void OnCheckedChanged(EventArgs e)
		{
			base.OnCheckedChanged(e);
			if (Checked && !SuppressValueChangeEvents)
				FilterValues.WriteInt(Filter, Name, RadioButtonIndex);
		}
	}

	public class Slider : pelvavio.Windows.Forms.Slider, IFilterControl
	{
		public Filter Filter;
		private bool _updating;

		protected override void OnValueChanged(EventArgs e)
		{
			base.OnValueChanged(e);
			if (!_updating)
				FilterValues.WriteInt(Filter, Name, Value);
		}

		public void UpdateContent()
		{
			IPMParameter p;
			_updating = true;
			if (FilterValues.TryRead(Filter, Name, out p))
				Value = p.Value.aInt;
			_updating = false;
		}
	}

	/// <summary>
	/// Pages switched by a selector above them: a combo box, radio buttons, a twirler (one page,
	/// shown while open) or none. The shown page's index is written as the control's name.
	/// </summary>
	public class TabControl : Panel, IFilterControl
	{
		public Filter Filter;
		public readonly List<Panel> Pages = new List<Panel>();
		private Control _selector;
		private bool _updating;

		public TabControl(pelvavio.Windows.Forms.ComboBox combobox) : this(combobox, combobox.Items.Count)
		{
			combobox.SelectedIndexChanged += new EventHandler(combobox_SelectedIndexChanged);
			_updating = true;
			if (combobox.Items.Count > 0)
				combobox.SelectedIndex = 0;
			_updating = false;
		}

		public TabControl(int pages) : this(null, pages) { }

		public TabControl(pelvavio.Windows.Forms.RadioButton[] buttons, Size size) : this(SizedPanel(size), buttons.Length)
		{
			for (int i = 0; i < buttons.Length; i++)
			{
				buttons[i].CheckedChanged += new EventHandler(button_CheckedChanged);
				_selector.Controls.Add(buttons[i]);
			}
		}

		public TabControl(Twirler twirler) : this(twirler, 1)
		{
			twirler.twirlerStateChangedEvent += new Twirler.TwirlerStateChangedEvent(twirler_twirlerStateChangedEvent);
		}

		private void combobox_SelectedIndexChanged(object sender, EventArgs e)
		{
			SelectPage(((System.Windows.Forms.ComboBox)sender).SelectedIndex);
		}

		// The buttons sit in the selector in the order of their pages.
		private void button_CheckedChanged(object sender, EventArgs e)
		{
			System.Windows.Forms.RadioButton button = (System.Windows.Forms.RadioButton)sender;
			if (button.Checked)
				SelectPage(_selector.Controls.GetChildIndex(button));
		}

		private void twirler_twirlerStateChangedEvent(object sender, bool open)
		{
			SelectPage(open ? 0 : -1);
		}

		private static Panel SizedPanel(Size size)
		{
			Panel panel = new Panel();
			panel.Size = size;
			return panel;
		}

		private TabControl(Control selector, int pages)
		{
			_selector = selector;
			if (selector != null)
			{
				selector.Location = Point.Empty;
				Controls.Add(selector);
			}
			for (int i = 0; i < pages; i++)
			{
				Panel page = new Panel();
				page.Location = new Point(0, SelectorHeight);
				page.Visible = false;
				Pages.Add(page);
				Controls.Add(page);
			}
			if (!(selector is Twirler))
				Show(0);
		}

		public Control Selector
		{
			get { return _selector; }
		}

		public int SelectorHeight
		{
			get { return _selector == null ? 0 : _selector.Height + 4; }
		}

		private void SelectPage(int index)
		{
			Show(index);
			if (!_updating)
				FilterValues.WriteInt(Filter, Name, index);
		}

		private void Show(int index)
		{
			for (int i = 0; i < Pages.Count; i++)
				Pages[i].Visible = i == index;
		}

		public void UpdateContent()
		{
			IPMParameter p;
			if (!FilterValues.TryRead(Filter, Name, out p) || p.Value.aInt >= Pages.Count)
				return;
			_updating = true;
			Show(p.Value.aInt);
			if (_selector is System.Windows.Forms.ComboBox)
				((System.Windows.Forms.ComboBox)_selector).SelectedIndex = p.Value.aInt;
			else if (_selector is Twirler)
				((Twirler)_selector).TwirlerState = p.Value.aInt == 0;
			else if (_selector != null && p.Value.aInt >= 0)
				((System.Windows.Forms.RadioButton)_selector.Controls[p.Value.aInt]).Checked = true;
			_updating = false;
		}
	}

	/// <summary>Tab pages with their captions; the selected page's index is written as the name.</summary>
	public class ExtendedTabControl : System.Windows.Forms.TabControl, IFilterControl
	{
		public Filter Filter;
		public bool SuppressValueChangeEvents;
		private bool _updating;

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (!_updating && !SuppressValueChangeEvents)
				FilterValues.WriteInt(Filter, Name, SelectedIndex);
		}

		public void UpdateContent()
		{
			IPMParameter p;
			_updating = true;
			if (FilterValues.TryRead(Filter, Name, out p) && p.Value.aInt < TabPages.Count)
				SelectedIndex = p.Value.aInt;
			_updating = false;
		}
	}

	/// <summary>The histogram of the active photo.</summary>
	public class Histogram : pelvavio.Windows.Forms.Histogram
	{
		public Filter Filter;

		protected override Bitmap Source
		{
			get
			{
				pelvavio.Controller.PhotoController photos = pelvavio.Controller.PhotoController.Instance;
				pelvavio.Controller.Photo photo = photos == null ? null : photos.GetActivePhoto();
				return photo == null ? null : photo.Picture.getBitmap();
			}
		}
	}

	/// <summary>
	/// A colour swatch on a filter, written as name = (red, green, blue); a click asks for a
	/// colour, the eyedropper button (when there is one) picks it from the photo.
	/// </summary>
	public class ColorPicker : Panel, IFilterControl
	{
		public Filter Filter;
		public event EventHandler ShowColorPicker;
		public event EventHandler StartEyeDropper;
		public event EventHandler EndEyeDropper;
		private Panel _swatch = new Panel();

		public ColorPicker(bool eyedropper)
		{
			_swatch.Size = new Size(40, 18);
			_swatch.BorderStyle = BorderStyle.FixedSingle;
			_swatch.BackColor = Color.Gray;
			Size = new Size(eyedropper ? 64 : 40, 20);
			_swatch.Click += new EventHandler(_swatch_Click);
			Controls.Add(_swatch);
			if (eyedropper)
			{
				pelvavio.Windows.Forms.Button dropper = new pelvavio.Windows.Forms.Button();
				dropper.Location = new Point(44, 0);
				dropper.Size = new Size(18, 18);
				dropper.Name = "Eyedropper";
				dropper.Click += new EventHandler(dropper_Click);
				Controls.Add(dropper);
			}
		}

		private void _swatch_Click(object sender, EventArgs e)
		{
			if (ShowColorPicker != null)
				ShowColorPicker(this, EventArgs.Empty);
		}

		private void dropper_Click(object sender, EventArgs e)
		{
			if (StartEyeDropper != null)
				StartEyeDropper(this, EventArgs.Empty);
		}

		public Color Color
		{
			get { return _swatch.BackColor; }
		}

		/// <summary>The colour chosen by the user, written into the filter.</summary>
		public void SetColor(Color color)
		{
			_swatch.BackColor = color;
			FilterValues.Write(Filter, Name, IPMParameterType.VECTOR, 0, 0, null, new double[] { color.R, color.G, color.B });
		}

		/// <summary>Ends a pick from the photo.</summary>
		public void EndDropper()
		{
			if (EndEyeDropper != null)
				EndEyeDropper(this, EventArgs.Empty);
		}

		public void UpdateContent()
		{
			IPMParameter p;
			if (FilterValues.TryRead(Filter, Name, out p) && p.Value.aVector != null && p.Value.aVector.Length == 3)
				_swatch.BackColor = Color.FromArgb((int)p.Value.aVector[0], (int)p.Value.aVector[1], (int)p.Value.aVector[2]);
		}
	}

	/// <summary>
	/// Two slopes, red on the left half and blue on the right: dragging sets the slope's end
	/// point, written as name.red or name.blue = (x, y), both 0..1.
	/// </summary>
	public class TwinSlopeView : Control, IFilterControl
	{
		public Filter Filter;
		public IPMParameter[] Parameters;

		public TwinSlopeView()
		{
			Size = new Size(200, 100);
			BackColor = Color.Black;
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			int which = e.X < Width / 2 ? 0 : 1;
			Parameters[which].Value.aVector = new double[] { Math.Max(0, Math.Min(1, (double)e.X / Width)), Math.Max(0, Math.Min(1, 1 - (double)e.Y / Height)) };
			FilterValues.Write(Filter, Name + "." + Parameters[which].Name, IPMParameterType.VECTOR, 0, 0, null, Parameters[which].Value.aVector);
			Invalidate();
		}

		public void UpdateContent()
		{
			IPMParameter p;
			for (int i = 0; i < Parameters.Length; i++)
				if (FilterValues.TryRead(Filter, Name + "." + Parameters[i].Name, out p))
					Parameters[i].Value.aVector = p.Value.aVector;
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Pen[] pens = { Pens.Red, Pens.Blue };
			for (int i = 0; i < Parameters.Length; i++)
			{
				double[] end = Parameters[i].Value.aVector;
				if (end == null)
					end = new double[] { i == 0 ? 0.5 : 1.0, i == 0 ? 0.5 : 1.0 };
				int startX = i == 0 ? 0 : Width / 2;
				e.Graphics.DrawLine(pens[i % 2], startX, Height - 1, (int)(end[0] * Width), (int)((1 - end[1]) * Height));
			}
		}
	}
}

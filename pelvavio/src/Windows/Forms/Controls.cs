/*
 * Supplies the program's WinForms controls as thin subclasses of the standard ones, together with
 * shared fonts, colours and a single tooltip object. Size helpers measure text with TextRenderer
 * so callers can lay controls out before showing them. Several controls clamp values into a
 * Minimum..Maximum range: the number text boxes rewrite their text when validating, and the slider
 * clamps both set and dragged values and raises ValueChanged only on a real change. The combo box,
 * list box and twirler pass their new state to their own typed events after the base event has
 * run.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ImagesCPP;

namespace pelvavio.Windows.Forms
{
	public enum FontTypes { Default, Arial }

	public enum ColorChannels { Advanced, CeAdvanced, RGB, Red, Green, Blue }

	public enum ImageLabelAlignment { None, Center, Left, Right, Top, Bottom }

	/// <summary>The fonts of the program's controls.</summary>
	public static class FontCollection
	{
		/// <summary>
		/// These fonts live for the whole program and are shared by every control that uses them,
		/// so no caller may dispose them.
		/// </summary>
		public static readonly Font LabelFont = new Font("Arial", 8.25f);
		public static readonly Font Arial12px = new Font("Arial", 12f, GraphicsUnit.Pixel);
		public static readonly Font Arial11pxFont = new Font("Arial", 11f, GraphicsUnit.Pixel);
	}

	/// <summary>The colours of the program's controls.</summary>
	public static class ColorCollection
	{
		public static readonly Color ShadowPaletteText = Color.FromArgb(200, 200, 200);
		public static readonly Color InactiveBackGround = Color.FromArgb(220, 220, 220);
	}

	/// <summary>
	/// Controls with a tooltip of their own; one ToolTip serves them all.
	/// </summary>
	internal static class Tooltips
	{
		/// <summary>
		/// The single ToolTip keeps one text per control; each TooltipText property reads and
		/// writes that control's own entry here.
		/// </summary>
		internal static readonly ToolTip s_toolTip = new ToolTip();
	}

	public class Label : System.Windows.Forms.Label
	{
		/// <summary>The size the text takes in that font, wrapped at maxWidth.</summary>
		public static Size NeededSize(string text, Font font, int maxWidth)
		{
			// The text is measured in a box maxWidth wide and unbounded in height, with word
			// breaks. The width is capped at maxWidth because an unbreakable word can measure
			// wider, and the height is at least one font line plus 2. Empty text measures 0 by 0,
			// so for a font 14 px high the result is 0 wide and 16 high.
			Size size = TextRenderer.MeasureText(text, font, new Size(maxWidth, int.MaxValue), TextFormatFlags.WordBreak);
			return new Size(Math.Min(maxWidth, size.Width), Math.Max(size.Height, font.Height) + 2);
		}

		public static int NeededWidth(string text, Font font)
		{
			return TextRenderer.MeasureText(text, font).Width;
		}
	}

	public class CheckBox : System.Windows.Forms.CheckBox
	{
		public CheckBox() { }

		/// <summary>With imageOnly the box shows no text, as in the edit list's rows.</summary>
		public CheckBox(bool imageOnly)
		{
			// Without AutoSize the caller sets the size, so an image-only box does not grow to fit
			// text.
			AutoSize = !imageOnly;
		}

		public static int NeededWidth(string text)
		{
			// The extra 24 pixels leave room for the check glyph and its gap; the text is measured
			// in the default font, not in the control's own.
			return TextRenderer.MeasureText(text, Control.DefaultFont).Width + 24;
		}

		public string TooltipText
		{
			get { return Tooltips.s_toolTip.GetToolTip(this); }
			set { Tooltips.s_toolTip.SetToolTip(this, value); }
		}
	}

	public class RadioButton : System.Windows.Forms.RadioButton
	{
	}

	/// <summary>An item of the program's combo boxes: a text or a picture, its index and the name it links to.</summary>
	public class MenuItem
	{
		/// <summary>A grouped picture item: the group's name on the left, the item's text on the right.</summary>
		public class GroupMenuItem
		{
			public int LTextLength;
			public int RTextLength;
			public string LeftText;
			public string RightText;
		}

		public string Text;
		public Image Image;
		public GroupMenuItem Group;
		public int Index;
		public string Link;

		public MenuItem(string text, int index) : this(text, index, "") { }

		public MenuItem(string text, int index, string link)
		{
			Text = text;
			Index = index;
			Link = link;
		}

		public MenuItem(Image image, int index, string link) : this("", index, link)
		{
			Image = image;
		}

		/// <summary>
		/// group must not be null; Text becomes its two halves joined by a space, which ToString
		/// returns for the combo box to show.
		/// </summary>
		public MenuItem(Image image, GroupMenuItem group, int index, string link) : this(image, index, link)
		{
			Group = group;
			Text = group.LeftText + " " + group.RightText;
		}

		public override string ToString()
		{
			return Text;
		}
	}

	public class ComboBox : System.Windows.Forms.ComboBox
	{
		public delegate void SelectedItemChangeEvent(object sender, long selectedItem);

		/// <summary>Raised when the selection changes, with the new index.</summary>
		public event SelectedItemChangeEvent selectedItemChangeEvent;

		public ComboBox()
		{
			// DropDownList lets the user only choose listed items; EditableComboBox switches back
			// to a field the user can type into.
			DropDownStyle = ComboBoxStyle.DropDownList;
		}

		/// <summary>The width that shows the widest text, with room for the arrow.</summary>
		public static int NeededWidth(string[] texts)
		{
			// A null array throws, while a null entry counts as empty text. Example: texts 40 and
			// 65 pixels wide give 65 + 24 = 89.
			int width = 0;
			foreach (string text in texts)
				width = GetLargestStringWidth(text, width);
			return width + 24;
		}

		public static int GetLargestStringWidth(string text, int width)
		{
			if (text == null)
				text = "";
			return Math.Max(width, TextRenderer.MeasureText(text, Control.DefaultFont).Width);
		}

		public string TooltipText
		{
			get { return Tooltips.s_toolTip.GetToolTip(this); }
			set { Tooltips.s_toolTip.SetToolTip(this, value); }
		}

		/// <summary>
		/// The typed event runs after the base SelectedIndexChanged handlers and receives -1 when
		/// the selection is cleared.
		/// </summary>
		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (selectedItemChangeEvent != null)
				selectedItemChangeEvent(this, SelectedIndex);
		}

		/// <summary>Typed characters outside this range are dropped.</summary>
		public int AllowedCharacterRangeMin = 0;
		public int AllowedCharacterRangeMax = char.MaxValue;

		/// <summary>
		/// The range is inclusive and checked only on typed characters; control characters such as
		/// Backspace always pass. Setting Handled stops a blocked character from reaching the text.
		/// Example: Min '0' and Max '9' let digits through and drop letters.
		/// </summary>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (!char.IsControl(e.KeyChar) && (e.KeyChar < AllowedCharacterRangeMin || e.KeyChar > AllowedCharacterRangeMax))
				e.Handled = true;
			base.OnKeyPress(e);
		}
	}

	/// <summary>A combo box to type into; its selected item is the text typed.</summary>
	public class EditableComboBox : ComboBox
	{
		public EditableComboBox()
		{
			DropDownStyle = ComboBoxStyle.DropDown;
		}

		/// <summary>
		/// This hides the base SelectedItem rather than overriding it, so code that holds the
		/// control as a ComboBox still reads the base property.
		/// </summary>
		public new string SelectedItem
		{
			get { return Text; }
		}
	}

	public class ListBox : System.Windows.Forms.ListBox
	{
		public delegate void SelectedItemChangeEvent(object sender, int selectedItem);

		/// <summary>Raised when the selection changes, with the new index.</summary>
		public event SelectedItemChangeEvent selectedItemChangeEvent;
		/// <summary>
		/// Stored by EnableDeleteButton and read back through DeleteButtonEnabled.
		/// </summary>
		private bool _deleteButton;

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (selectedItemChangeEvent != null)
				selectedItemChangeEvent(this, SelectedIndex);
		}

		/// <summary>With it, Delete removes the selected item.</summary>
		public void EnableDeleteButton(bool enable)
		{
			_deleteButton = enable;
		}

		public bool DeleteButtonEnabled
		{
			get { return _deleteButton; }
		}
	}

	public class Button : System.Windows.Forms.Button
	{
		/// <summary>
		/// Indexed by Show as 0 normal, 1 over, 2 pressed, 3 disabled; it stays null for text
		/// buttons, which makes Show do nothing.
		/// </summary>
		private Image[] _images;

		public Button() { }

		/// <summary>A picture button: normal, over, pressed and disabled pictures.</summary>
		public Button(Image normal, Image over, Image pressed, Image disabled, bool withBorder)
		{
			_images = new[] { normal, over, pressed, disabled };
			Image = normal;
			ButtonWithBorder = withBorder;
		}

		public bool ButtonWithBorder
		{
			// Any style other than Flat, including Popup and System, counts as bordered.
			get { return FlatStyle != FlatStyle.Flat; }
			set
			{
				FlatStyle = value ? FlatStyle.Standard : FlatStyle.Flat;
			}
		}

		protected override void OnMouseEnter(EventArgs e) { base.OnMouseEnter(e); Show(1); }
		protected override void OnMouseLeave(EventArgs e) { base.OnMouseLeave(e); Show(0); }
		protected override void OnMouseDown(MouseEventArgs e) { base.OnMouseDown(e); Show(2); }
		/// <summary>
		/// An enabled button returns to the normal picture, and a disabled one shows the fourth.
		/// </summary>
		protected override void OnEnabledChanged(EventArgs e) { base.OnEnabledChanged(e); Show(Enabled ? 0 : 3); }

		private void Show(int state)
		{
			if (_images != null)
				Image = _images[state];
		}
	}

	/// <summary>A flat button: pictures for normal, pressed and over, or a text.</summary>
	public class PlainButton : Button
	{
		/// <summary>
		/// The arguments arrive in the order normal, pressed, over and are reordered for the base
		/// constructor; the normal picture doubles as the disabled one.
		/// </summary>
		public PlainButton(Image normal, Image pressed, Image over, bool flat)
			: base(normal, over, pressed, normal, !flat)
		{
		}

		public PlainButton(bool flat)
		{
			ButtonWithBorder = !flat;
		}
	}

	public class TextBox : System.Windows.Forms.TextBox
	{
	}

	/// <summary>A text box for a number; what is typed is kept between Minimum and Maximum.</summary>
	public class DoubleTextBox : TextBox
	{
		public double Minimum = double.MinValue;
		public double Maximum = double.MaxValue;

		public double Value
		{
			get
			{
				double value;
				// Text that does not parse in the current culture counts as 0, and either way the
				// result is clamped. Example: with Minimum 1 and Maximum 10, "abc" gives 1 and
				// "12" gives 10. If Minimum exceeds Maximum, Minimum wins.
				return double.TryParse(Text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out value)
					? Math.Max(Minimum, Math.Min(Maximum, value)) : Math.Max(Minimum, Math.Min(Maximum, 0));
			}
			set { Text = Math.Max(Minimum, Math.Min(Maximum, value)).ToString(System.Globalization.CultureInfo.CurrentCulture); }
		}

		protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
		{
			base.OnValidating(e);
			// Writing the clamped value back replaces bad or out-of-range text with the number
			// actually used, once focus leaves.
			Value = Value;
		}
	}

	public class IntegerTextBox : TextBox
	{
		public int Minimum = int.MinValue;
		public int Maximum = int.MaxValue;

		public int Value
		{
			get
			{
				int value;
				// Follows the same rule as DoubleTextBox: unparsable text counts as 0, and the
				// value is clamped, with Minimum winning over Maximum.
				return int.TryParse(Text, out value) ? Math.Max(Minimum, Math.Min(Maximum, value)) : Math.Max(Minimum, Math.Min(Maximum, 0));
			}
			set { Text = Math.Max(Minimum, Math.Min(Maximum, value)).ToString(); }
		}

		protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
		{
			base.OnValidating(e);
			Value = Value;
		}
	}

	/// <summary>A small open/closed arrow.</summary>
	public class Twirler : Control
	{
		public delegate void TwirlerStateChangedEvent(object sender, bool open);

		public event TwirlerStateChangedEvent twirlerStateChangedEvent;
		private bool _open;

		public Twirler()
		{
			// The arrow image is always drawn at 16 by 16 from the corner, so the control is sized
			// to match.
			Size = new Size(16, 16);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}

		/// <summary>Open (true) or closed; setting it raises no event.</summary>
		public bool TwirlerState
		{
			get { return _open; }
			set
			{
				_open = value;
				Invalidate();
			}
		}

		public string TooltipText
		{
			get { return Tooltips.s_toolTip.GetToolTip(this); }
			set { Tooltips.s_toolTip.SetToolTip(this, value); }
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			// The state flips first, so the event receives the new state.
			TwirlerState = !_open;
			if (twirlerStateChangedEvent != null)
				twirlerStateChangedEvent(this, _open);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.DrawImage(ImageContainer.Instance[_open ? ImageEnum.twirler_down : ImageEnum.twirler_right], 0, 0, 16, 16);
		}
	}

	/// <summary>A picture placed by its alignment.</summary>
	public class ImageLabel : Control
	{
		private Image _image;
		private ImageLabelAlignment _alignment;

		public ImageLabel(Image image, ImageLabelAlignment alignment)
		{
			_image = image;
			_alignment = alignment;
			// image must not be null; the control starts at exactly the image's size, so alignment
			// only matters once it is resized larger.
			Size = image.Size;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int x = 0, y = 0;
			// Horizontally, Center, Top and Bottom centre the image, Right puts it against the
			// right edge, and the rest start at 0. Vertically, Center, Left and Right centre it
			// and Bottom puts it against the bottom. Example: Width 40 with a 16 px image gives x
			// = 12; None draws at the corner.
			if (_alignment == ImageLabelAlignment.Center || _alignment == ImageLabelAlignment.Top || _alignment == ImageLabelAlignment.Bottom)
				x = (Width - _image.Width) / 2;
			else if (_alignment == ImageLabelAlignment.Right)
				x = Width - _image.Width;
			if (_alignment == ImageLabelAlignment.Center || _alignment == ImageLabelAlignment.Left || _alignment == ImageLabelAlignment.Right)
				y = (Height - _image.Height) / 2;
			else if (_alignment == ImageLabelAlignment.Bottom)
				y = Height - _image.Height;
			e.Graphics.DrawImage(_image, x, y, _image.Width, _image.Height);
		}
	}

	/// <summary>
	/// A horizontal slider with its caption and value. Values outside Minimum..Maximum are not
	/// taken; MinProposed..MaxProposed is the range drawn as the usual one.
	/// </summary>
	public class Slider : Control
	{
		private int _value;
		public int Minimum;
		public int Maximum = 100;
		public int MinProposed;
		public int MaxProposed = 100;
		public bool ShowOutOfRange;
		public string Unit = "";
		public event EventHandler ValueChanged;

		public Slider()
		{
			Size = new Size(200, 32);
			SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
		}

		public int Value
		{
			get { return _value; }
			set
			{
				// An out-of-range value is pulled to the nearest bound, and an unchanged value
				// neither repaints nor raises ValueChanged. Changing Minimum or Maximum later does
				// not clamp the stored value again.
				int clamped = Math.Max(Minimum, Math.Min(Maximum, value));
				if (clamped == _value)
					return;
				_value = clamped;
				Invalidate();
				OnValueChanged(EventArgs.Empty);
			}
		}

		protected virtual void OnValueChanged(EventArgs e)
		{
			if (ValueChanged != null)
				ValueChanged(this, e);
		}

		private Rectangle Track
		{
			// A 4 px bar with a 6 px margin on each side, its top 10 px above the bottom edge,
			// below the caption line.
			get { return new Rectangle(6, Height - 10, Width - 12, 4); }
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Drag(e.X);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (e.Button == MouseButtons.Left)
				Drag(e.X);
		}

		private void Drag(int x)
		{
			Rectangle track = Track;
			// Maps the mouse x linearly onto Minimum..Maximum, rounding to the nearest step; Value
			// clamps positions off the track. Example: Width 200 gives a track starting at 6 and
			// 188 wide, so with 0..100, x = 100 gives round(94 * 100 / 188) = 50. Without a usable
			// track or range, nothing changes.
			if (track.Width > 0 && Maximum > Minimum)
				Value = Minimum + (int)Math.Round((double)(x - track.Left) * (Maximum - Minimum) / track.Width);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle track = Track;
			using (Brush text = new SolidBrush(ForeColor))
			{
				e.Graphics.DrawString(Text, FontCollection.LabelFont, text, 0, 0);
				string value = _value + Unit;
				// The value and its unit are right-aligned against the control's width.
				e.Graphics.DrawString(value, FontCollection.LabelFont, text, Width - TextRenderer.MeasureText(value, FontCollection.LabelFont).Width, 0);
			}
			e.Graphics.FillRectangle(Brushes.Gray, track);
			if (Maximum > Minimum)
			{
				// The same mapping as Drag in reverse, using integer division; the thumb is 6 px
				// wide, centred on x, and overhangs the track by 3 px.
				int x = track.Left + (_value - Minimum) * track.Width / (Maximum - Minimum);
				e.Graphics.FillRectangle(Brushes.White, x - 3, track.Top - 3, 6, 10);
			}
		}
	}

	/// <summary>The histogram of the active photo, for the chosen channels.</summary>
	public class Histogram : Control
	{
		private ColorChannels _channels = ColorChannels.Advanced;
		private Color _backColor = Color.Black;

		public Histogram()
		{
			Size = new Size(256, 80);
		}

		public void setVisibleColorChannel(ColorChannels channels)
		{
			_channels = channels;
			Invalidate();
		}

		public void setHistogramBackColor(Color color)
		{
			_backColor = color;
			Invalidate();
		}

		/// <summary>The counts per level, 0..255, of the channel (luminance for the combined views).</summary>
		public static int[] Count(Bitmap bitmap, ColorChannels channel)
		{
			int[] counts = new int[256];
			for (int y = 0; y < bitmap.Height; y++)
				for (int x = 0; x < bitmap.Width; x++)
				{
					Color c = bitmap.GetPixel(x, y);
					// Red, Green and Blue use their own byte, and every other choice uses
					// luminance with weights of 299, 587 and 114 per thousand. Because the weights
					// sum to 1000, the result stays within 0..255 (white gives 255000 / 1000 =
					// 255). Each pixel is read with GetPixel.
					counts[channel == ColorChannels.Red ? c.R : channel == ColorChannels.Green ? c.G : channel == ColorChannels.Blue ? c.B
						: (299 * c.R + 587 * c.G + 114 * c.B) / 1000]++;
				}
			return counts;
		}

		protected virtual Bitmap Source
		{
			// The base has no picture and draws only the background; a subclass supplies the
			// bitmap.
			get { return null; }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.Clear(_backColor);
			Bitmap source = Source;
			if (source == null)
				return;
			int[] counts = Count(source, _channels);
			// Starting at 1 keeps an all-empty histogram from dividing by zero, and the fullest
			// level then fills the height. Example: with Height 80 and a max of 500, a level with
			// 250 gives a 40 px line.
			int max = 1;
			foreach (int count in counts)
				max = Math.Max(max, count);
			for (int level = 0; level < 256; level++)
			{
				int h = counts[level] * Height / max;
				e.Graphics.DrawLine(Pens.LightGray, level * Width / 256, Height, level * Width / 256, Height - h);
			}
		}
	}
}

/*
 * Draws a custom button from three embedded PNG pieces: a left cap, a tiled middle and a right
 * cap, with text on top in a font shared by all instances. The constructor loads the pieces and
 * the font. The Text setter stores a measured text size, which OnPaint uses to center the string
 * vertically. The mouse handlers move the button between Normal, MouseOver and Pushed and track
 * mouse capture, and each change calls Refresh so OnPaint redraws at once.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;

namespace pelvavio
{
    class AboutWindowButton : Button
    {
		#region Button state definitions
			/// <summary>
			/// Inactive is never assigned in this class; OnPaint treats any state other than Normal
			/// as highlighted text.
			/// </summary>
			public enum BtnState
			{
				Inactive,
				Normal,
				MouseOver,
				Pushed
			}
		#endregion
		private static Font _font;
		/// <summary>
		/// Measured size of the current text, updated only by the Text setter; OnPaint uses only
		/// its Height.
		/// </summary>
		private Size _fontSize;
		/// <summary>
		/// Backing store for the overridden BackgroundImage; OnPaint draws it unscaled at the
		/// origin.
		/// </summary>
		private Image _bgImage;
		private Image _btn_about_mid;
		private Image _btn_about_right;
		private Image _btn_about_left;
		protected BtnState _btnState = BtnState.Normal;
		/// <summary>
		/// Set when a press begins, cleared on release or when a move arrives with no button held;
		/// while set, OnMouseLeave keeps the state and OnMouseMove toggles Pushed and Normal by
		/// pointer position.
		/// </summary>
		protected bool _capturingMouse = false;
        
		
		internal AboutWindowButton(float dpiCorrection)
		{
			// Transparent back color support is required for the Transparent BackColor set at the
			// end; double buffering keeps the frequent Refresh calls from flickering.
			this.SetStyle(ControlStyles.SupportsTransparentBackColor |
		    	ControlStyles.OptimizedDoubleBuffer, true);

		    // The font is static, so each new button replaces it for every instance and the last
		    // DPI factor wins. At factor 1.5 it is 15 pt. The replaced font is released.
		    if (_font != null)
		        _font.Dispose();
		    _font = new Font("Arial", dpiCorrection * 10);

		    Assembly myAssembly = Assembly.GetExecutingAssembly();

		    // Manifest names must match the embedded resources exactly, including the default
		    // namespace prefix.
		    System.IO.Stream myStream = myAssembly.GetManifestResourceStream("pelvavio.HelpProvider.btn_about_mid.png");
		    _btn_about_mid = Image.FromStream(myStream);

		    myStream = myAssembly.GetManifestResourceStream("pelvavio.HelpProvider.btn_about_right.png");
		    _btn_about_right = Image.FromStream(myStream);

		    myStream = myAssembly.GetManifestResourceStream("pelvavio.HelpProvider.btn_about_left.png");
		    _btn_about_left = Image.FromStream(myStream);

		    this.BackColor = System.Drawing.Color.Transparent;
		}

		/// <summary>
		/// Used once as the left text inset in OnPaint and three times as horizontal padding in
		/// getStringSize.
		/// </summary>
		private static readonly int _gapFromBorder = 4; //Gap from left border and string end

        /// <summary>
        /// Measures on an unlimited width so nothing wraps, then pads only the width: a string 60
        /// pixels wide gives 60 + 4 * 3 = 72, while the height stays as measured.
        /// </summary>
        private Size getStringSize(string str)
        {
            Size result;
            Graphics g = this.CreateGraphics();

			SizeF sizef = g.MeasureString(str, _font, Int32.MaxValue);

			Size size = sizef.ToSize();

            result = new Size(size.Width + _gapFromBorder * 3, g.MeasureString(str, _font, Int32.MaxValue).ToSize().Height);

			g.Dispose();
            return result;
        }

		/// <summary>
		/// Lets callers size the button for a caption before or without setting it.
		/// </summary>
		internal int getButtonWidthForString(String str)
		{
			return getStringSize(str).Width;
		}

		/// <summary>
		/// This hides rather than overrides base Text, so only assignments through this type
		/// re-measure; a set through a Control or Button reference leaves _fontSize unchanged.
		/// </summary>
		internal String Text
		{
			set
			{
				base.Text = value;
				this._fontSize = getStringSize(Text);
			}
            get
            {
                return base.Text;
            }
		}

		/// <summary>
		/// Paints in layers: background, left cap, middle tiles, right cap, the pushed overlay,
		/// then text. Example: width 100, caps 10 wide, middle 8 wide gives tiles at x = 10, 18, …,
		/// 82, and the right cap at 90.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
			Rectangle rect = this.ClientRectangle;
			if (this.BackgroundImage != null)
			{
				e.Graphics.DrawImage(this.BackgroundImage, 0, 0, this.BackgroundImage.Width, this.BackgroundImage.Height);
			}
			else
			{
				using(SolidBrush brush = new SolidBrush(BackColor))
				{
					e.Graphics.FillRectangle(brush, rect.X, rect.Y, rect.Width, rect.Height);
				}
			}
			
			Image rightImage = _btn_about_right;
			Image leftImage = _btn_about_left;
			Image imageStretch = _btn_about_mid;

			//Left
			e.Graphics.DrawImage(leftImage, rect.X, rect.Y, leftImage.Width, rect.Height);

			//Stretch
			int xx = leftImage.Width;
			// Tiling stops once a tile would start at or past the right cap; a last tile that runs
			// past it is covered because the right cap is drawn afterwards.
			while (xx < rect.Width - rightImage.Width)
			{
				e.Graphics.DrawImage(imageStretch, xx, rect.Y, imageStretch.Width, rect.Height);
				xx = xx + imageStretch.Width;
			}

			//Right
			e.Graphics.DrawImage(rightImage, rect.Width - rightImage.Width, rect.Y, rightImage.Width, rect.Height);

			if (this._btnState == BtnState.Pushed)
			{
				// Alpha 128 of 255 darkens the whole face by about half while pushed.
				using(SolidBrush brush = new SolidBrush(Color.FromArgb(128,Color.Black)))
				{
					e.Graphics.FillRectangle(brush, rect);
				}
			}

			e.Graphics.TextRenderingHint = pelvavio.Windows.Forms.StaticControl.TextRenderingHint;
			// Brush: Gray when disabled, White when enabled and hovered or pushed, LightGray when
			// Normal. Vertical offset example: height 30, text 16 gives (30 - 16) / 2 = 7.
			e.Graphics.DrawString(this.Text, 
									_font, 
									this.Enabled?((_btnState!=BtnState.Normal)?Brushes.White:Brushes.LightGray):Brushes.Gray,
									rect.X + _gapFromBorder, 
									(rect.Height - _fontSize.Height) / 2);
		}

		/// <summary>
		/// OnPaint draws nothing that depends on focus, so focus changes only force a redraw.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus (e);
			this.Refresh ();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus (e);
			this.Refresh ();
		}

		public override Image BackgroundImage
		{
			set
			{
				_bgImage = value;
				Invalidate();
			}
			get
			{
				return _bgImage;
			}
		}

		/// <summary>
		/// A press outside the client area only takes capture and returns without calling base or
		/// changing state; inside, a disabled button still forwards to base but never enters
		/// Pushed.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (!this.ClientRectangle.Contains(e.Location)) 
			{
				this.Capture = true;
				_capturingMouse = true;
				return;
			}
			base.OnMouseDown (e);
			if (!this.Enabled)
				return;

			this.Capture = true;
            _capturingMouse = true;
			_btnState = BtnState.Pushed;
            Refresh();
		}

		/// <summary>
		/// Release always goes back to Normal and drops capture, wherever the pointer is; MouseOver
		/// returns only with the next move.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);
			
			_btnState = BtnState.Normal;
			Refresh();
			
			_capturingMouse = false;
			this.Capture = false;
			Refresh();
		}

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            // draw default button as this button doesn't have focus any more
            if (!_capturingMouse)
            {
                _btnState = BtnState.Normal;
                Refresh();
            }
        }

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);
			
			// A move with no button held while capture is flagged means the release was missed, so
			// capture is dropped and the hover branch below runs.
			if (e.Button == MouseButtons.None && _capturingMouse)
			{
				_capturingMouse = false;
				this.Capture = false;
			}

			if(_capturingMouse) 
            {
				// we have capture, move only makes sense for the capped button
				Rectangle r = new Rectangle(0,0,this.Width, this.Height);
				// Dragging off the button shows Normal and moving back on shows Pushed; capture is
				// reasserted on every move.
				_btnState = BtnState.Normal;
				if(r.Contains(e.Location))
					_btnState= BtnState.Pushed;
				Capture = true;
				Refresh();
			}
			else 
			{
				// Refreshes only when entering MouseOver, not on every move.
				if(_btnState != BtnState.MouseOver) 
                {
					_btnState = BtnState.MouseOver;
					Refresh();
				}
			}
		}
    }    
}

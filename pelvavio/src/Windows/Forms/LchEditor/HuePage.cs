/*
 * Shows the hue page of the LCH editor. A slider sets a hue offset, and the spectrum maps each
 * input hue to an output hue. The angle combo chooses a range of ±60, ±120 or ±180 degrees, which
 * sets the slider limits, the grid and the vertical scale of the painted band. Mouse moves,
 * highlighted colours and base-class updates all pass a hue and a normalised height through
 * CalculateOutput. Each then subtracts the slider value and wraps the result with NormalizeHue.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using pelvavio.Windows.Forms;
using ImagesCPP;
using pelvavio.Windows.Forms.LchEditor;

namespace pelvavio.Windows.Forms.LchEditor
{
    public class HuePage : LchBasePage
    {
        #region attributes

        /// <summary>
        /// Grid line count and half-range in degrees for the selected angle. They start at the
        /// values for angle index 0.
        /// </summary>
        int _linesY = 3;
        int _linesX = 7;
        int _angleRange = 60;

        protected Bitmap[] _image = new Bitmap[2];

        #endregion attributes

        #region ctor

        public HuePage()
        {
            _init = true;

            _exclude.Visible = false;
            _pointWidthSlider.Visible = false;
            
            _image[0] = (Bitmap)ImageContainer.Instance[ImageEnum._ico_lch_hue_180_down];
            _image[1] = (Bitmap)ImageContainer.Instance[ImageEnum._ico_lch_hue_180_up];

            _spectrum.Paint += new PaintEventHandler(_spectrum_Paint);
            _spectrum.MouseMove += new MouseEventHandler(_spectrum_MouseMove);

            _slider.Name = this.Name + "hue.offset";
            _slider.ShowOutOfRange = true;
            _slider.ValueChanged += new EventHandler(_slider_ValueChanged);
            _slider.MouseLeave += new EventHandler(_slider_MouseLeave);
            _slider.MouseEnter += new EventHandler(_slider_MouseEnter);
            _angle.selectedItemChangeEvent += new ComboBox.SelectedItemChangeEvent(_angle_selectedItemChangeEvent);
            _init = false;
        }

        #endregion

        #region public properties

        /// <summary>
        /// gets or sets the angle for the slider
        /// </summary>
        public override int Angle
        {
            get { return _angle.SelectedIndex; }
            set
            {
                _angle.SelectedIndex = value;
                // The handler is called directly, so the slider limits and the grid follow every
                // set.
                _angle_selectedItemChangeEvent(_angle, value);
            }
        }

        #endregion

        #region private events

        void _spectrum_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle r = _spectrum.ClientRectangle;

            int height = r.Height;
            int width = r.Width;

            // Pixels per degree. With height 121 and range 60, ratio is 1.0. A slider value of 0
            // then puts y at 60, the middle, and a value of 60 puts it at 0.
            double ratio = (height - 1) / (2.0 * _angleRange);

            float scale = 180.0f / _slider.Maximum;

            int y = (int)Math.Round(ratio * (-_slider.Value + _angleRange));

            int x = r.Left + 1;

            // With range 60, scale is 180/60 = 3, so at height 121 each band image is drawn 362
            // pixels tall. The up image ends just below y, and the down image starts at y.
            float h = (height * scale) - 1f;

            g.DrawImage(_image[1], x, y - h + 2, width - 2, (int)h);
            g.DrawImage(_image[0], x, y, width - 2, (int)h);

            using (Pen p = new Pen(Color.LightGray, 1.0f))
            {
                p.DashStyle = DashStyle.Dot;

                double yratio = (height - 1) / (double)(_linesY - 1);
                // Horizontal lines shift with the slider by its value modulo 60, and two extra
                // lines cover the shift. At height 121, range 60 and slider 15, lines fall at -15,
                // 45, 105, 165 and 225.
                double yo = ratio * (-_slider.Value % 60);

                for (int i = 0; i < _linesY + 2; i++)
                {
                    g.DrawLine(p, 0, (int)Math.Round(yo + yratio * i), width - 1, (int)Math.Round(yo + yratio * i));
                }

                double xratio = (width - 1) / (double)(_linesX - 1);

                for (int i = 0; i < _linesX; i++)
                {
                    g.DrawLine(p, (int)Math.Round(xratio * i), 0, (int)Math.Round(xratio * i), height - 1);
                }
            }

            this.PaintSpectrum(g);
        }

        void _slider_ValueChanged(object sender, EventArgs e)
        {
            if (!Visible) return;

            SetInput(_slider.Value);
            SetOutput("---", false);
            _spectrum.Refresh();
        }

        void _slider_MouseEnter(object sender, EventArgs e)
        {
            SetInput(_slider.Value);
            SetOutput("---", false);
        }

        void _slider_MouseLeave(object sender, EventArgs e)
        {
            SetInput("");
            SetOutput("", false);
        }

        void _angle_selectedItemChangeEvent(object sender, long selectedItem)
        {
            switch (_angle.SelectedIndex)
            {
                case 0: _linesY = 3;
                    _angleRange = 60;
                    break;
                case 1: _linesY = 5;
                    _angleRange = 120;
                    break;
                case 2: _linesY = 7;
                    _angleRange = 180;
                    break;
            }

            _slider.Minimum = -_angleRange;
            _slider.Maximum = _angleRange;
            _slider.MinProposed = -_angleRange;
            _slider.MaxProposed = _angleRange;

            _spectrum.Refresh();
        }

        void _spectrum_MouseMove(object sender, MouseEventArgs e)
        {
            Rectangle bounds = _spectrum.ClientRectangle;

            if (!bounds.Contains(new Point(e.X, e.Y)))
                return;

            int hue = (int)Math.Round(this.NormalizeX(e.X) * 360.0);
            // The y value is flipped so the bottom row gives 0. The output is shown as an offset
            // from the slider's current value.
            int offset = this.CalculateOutput(hue, this.NormalizeY(_spectrum.ClientRectangle.Height - 1 - e.Y)) - _slider.Value;
            this.SetInput(NormalizeHue(hue));
            this.SetOutput(NormalizeHue(offset), true);
        }

        #endregion

        #region private functions

        protected override void UpdateInputOutput(PointF pt)
        {
            // One is added to the hue here, unlike in the mouse and highlight paths. The slider's
            // degrees are subtracted after CalculateOutput and the result normalised, as there.
            int hue = (int)Math.Round(pt.X * 360f) + 1;
            this.SetInput(hue);
            this.SetOutput(NormalizeHue(this.CalculateOutput(hue, pt.Y) - _slider.Value), true);
        }

        /// <summary>
        /// Stores the colour. It then shows the colour's hue in degrees and the offset output for
        /// the height the base curve gives at that hue.
        /// </summary>
        public override void HighLight(LchColor c)
        {
            this.HighlightedColor = c;
            int inputIndex = (int)Math.Round(c.h * 360.0);

            SetInput(inputIndex);
            SetOutput(NormalizeHue(this.CalculateOutput(inputIndex, this.GetCurveOutput(c.h)) - _slider.Value), true);
            this.Refresh();
        }

        /// <summary>
        /// Maps y from 0 to 1 onto -range to +range around the hue. With range 60, hue 100 and y
        /// 0.75, the result is 100 + 30 = 130.
        /// </summary>
        int CalculateOutput(int hueDegrees, double y)
        {
            return NormalizeHue(hueDegrees + (int)Math.Round(y * (2 * _angleRange) - _angleRange));
        }

        /// <summary>
        /// Wraps into 0 to 360 with both ends kept: 370 gives 10, -20 gives 340, and 360 stays 360.
        /// </summary>
        static int NormalizeHue(int input)
        {
            while (input > 360)
                input -= 360;
            while (input < 0)
                input += 360;

            return input;
        }

        #endregion
    }
}

/*
 * Base page of the LCH editor: clicks on a spectrum panel add points to a piecewise linear curve,
 * alongside an offset slider, an angle range choice and input/output readouts. The curve is kept
 * sorted by input and mirrored into the page's Filter as a flat vector of x,y pairs, under a
 * parameter named after the page. The Filter setter reads the same vector back, so Name must be
 * set before Filter. Subclasses fill the readouts through UpdateInputOutput and draw the panel
 * with PaintSpectrum.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using pelvavio.Interface;
using pelvavio.Interface.Types;

namespace pelvavio.Windows.Forms.LchEditor
{
    /// <summary>A colour as lightness, chroma and hue, each 0..1.</summary>
    public class LchColor
    {
        public double l;
        public double c;
        public double h;

        /// <summary>
        /// Uses System.Drawing's HSL brightness and saturation, with the hue scaled down from
        /// degrees: a hue of 180 gives h = 0.5.
        /// </summary>
        public static LchColor FromColor(Color color)
        {
            LchColor lch = new LchColor();
            lch.l = color.GetBrightness();
            lch.c = color.GetSaturation();
            lch.h = color.GetHue() / 360.0;
            return lch;
        }
    }

    /// <summary>
    /// A page of the LCH editor: a curve over the spectrum (x the input, y the output, both
    /// 0..1), the offset slider, the angle range, and the input and output readouts. A click on
    /// the spectrum sets a curve point there, written into the filter as name + "curve".
    /// </summary>
    public class LchBasePage : UserControl
    {
        protected bool _init;
        protected pelvavio.Windows.Forms.CheckBox _exclude = new pelvavio.Windows.Forms.CheckBox();
        protected pelvavio.Windows.Forms.Slider _pointWidthSlider = new pelvavio.Windows.Forms.Slider();
        protected Panel _spectrum = new DoubleBufferedPanel();
        protected pelvavio.Windows.Forms.IPM.Slider _slider = new pelvavio.Windows.Forms.IPM.Slider();
        protected pelvavio.Windows.Forms.ComboBox _angle = new pelvavio.Windows.Forms.ComboBox();
        private System.Windows.Forms.Label _input = new System.Windows.Forms.Label();
        private System.Windows.Forms.Label _output = new System.Windows.Forms.Label();
        /// <summary>
        /// Starts as a flat line at output 0.5 across inputs 0 to 1, and is kept sorted by X.
        /// </summary>
        private List<PointF> _curve = new List<PointF> { new PointF(0, 0.5f), new PointF(1, 0.5f) };
        private Filter _filter;

        public LchColor HighlightedColor;

        private class DoubleBufferedPanel : Panel
        {
            public DoubleBufferedPanel() { DoubleBuffered = true; }
        }

        public LchBasePage()
        {
            _exclude.Text = Languages.Language.Instance.getStringForId("@Application.Lch.Exclude");
            _exclude.Location = new Point(4, 176);
            _pointWidthSlider.Location = new Point(4, 200);
            _pointWidthSlider.Width = 256;
            _spectrum.Location = new Point(4, 4);
            _spectrum.Size = new Size(256, 121);
            _spectrum.BorderStyle = BorderStyle.FixedSingle;
            _slider.Location = new Point(4, 130);
            _slider.Width = 180;
            _angle.Location = new Point(190, 134);
            _angle.Width = 70;
            _angle.Name = "Angle";
            _input.Location = new Point(4, 162);
            _input.Size = new Size(120, 14);
            _input.Name = "Input";
            _output.Location = new Point(130, 162);
            _output.Size = new Size(130, 14);
            _output.Name = "Output";
            Size = new Size(264, 226);
            _angle.Items.AddRange(new object[] { "\u00b160\u00b0", "\u00b1120\u00b0", "\u00b1180\u00b0" });
            // The first range is selected to match the slider's -60..60 bounds, which are set just
            // below.
            _angle.SelectedIndex = 0;
            _slider.Minimum = _slider.MinProposed = -60;
            _slider.Maximum = _slider.MaxProposed = 60;
            _spectrum.MouseDown += new MouseEventHandler(_spectrum_MouseDown);
            Controls.AddRange(new Control[] { _spectrum, _slider, _angle, _input, _output, _exclude, _pointWidthSlider });
        }

        private void _spectrum_MouseDown(object sender, MouseEventArgs e)
        {
            SetCurvePoint(e.Location);
        }

        public Filter Filter
        {
            get { return _filter; }
            set
            {
                _filter = value;
                _slider.Filter = value;
                // The page shows the curve that its filter holds.
                double[] curve = value.getParameter(Name + "curve").Value.aVector;
                if (curve == null)
                    return;
                _curve.Clear();
                for (int i = 0; i + 1 < curve.Length; i += 2)
                    _curve.Add(new PointF((float)curve[i], (float)curve[i + 1]));
            }
        }

        public virtual int Angle
        {
            get { return _angle.SelectedIndex; }
            set { _angle.SelectedIndex = value; }
        }

        protected void SetInput(int value) { SetInput(value + "\u00b0"); }
        protected void SetInput(string text) { _input.Text = text; }
        protected void SetOutput(int value, bool active) { SetOutput(value + "\u00b0", active); }

        protected void SetOutput(string text, bool active)
        {
            _output.Text = text;
            _output.ForeColor = active ? ForeColor : Color.Gray;
        }

        protected float NormalizeX(float x)
        {
            // Maps a pixel to 0..1 so that the last pixel becomes 1, and clamps positions outside
            // the panel. Example: in a client area 255 wide, x = 127 gives 0.5.
            return Math.Max(0f, Math.Min(1f, x / (_spectrum.ClientRectangle.Width - 1)));
        }

        protected float NormalizeY(float y)
        {
            return Math.Max(0f, Math.Min(1f, y / (_spectrum.ClientRectangle.Height - 1)));
        }

        /// <summary>The curve's output at x, straight between its points.</summary>
        protected double GetCurveOutput(double x)
        {
            // The points lie sorted by input: left is the last at or before x, right the first at or after.
            PointF left = _curve[0];
            foreach (PointF p in _curve)
                if (p.X <= x)
                    left = p;
            PointF right = _curve[_curve.Count - 1];
            for (int i = _curve.Count - 1; i >= 0; i--)
                if (_curve[i].X >= x)
                    right = _curve[i];
            // Example: with points (0, 0.5), (0.5, 1), (1, 0.5) and x = 0.25, left is (0, 0.5),
            // right is (0.5, 1), and the result is 0.5 + 0.5 * 0.25 / 0.5 = 0.75. When x falls on
            // a point, left and right are both that point and its Y is returned. The curve must
            // not be empty.
            return right.X == left.X ? left.Y : left.Y + (right.Y - left.Y) * (x - left.X) / (right.X - left.X);
        }

        /// <summary>Sets the curve's point at the click (replacing one at the same input).</summary>
        private void SetCurvePoint(Point at)
        {
            // Y is flipped so that the panel's bottom row is output 0 and its top row is output 1.
            PointF point = new PointF(NormalizeX(at.X), NormalizeY(_spectrum.ClientRectangle.Height - 1 - at.Y));
            // Any point within 0.02 of the new input is replaced, except the end points at inputs
            // 0 and 1, which are never removed here.
            for (int i = _curve.Count - 1; i >= 0; i--)
                if (Math.Abs(_curve[i].X - point.X) < 0.02f && _curve[i].X > 0 && _curve[i].X < 1)
                    _curve.RemoveAt(i);
            _curve.Add(point);
            // Sorting restores the order that GetCurveOutput and the drawing rely on.
            _curve.Sort(new Comparison<PointF>(CompareInput));
            if (_filter != null)
            {
                // Writes the whole curve as x0, y0, x1, y1 ..., the layout that the Filter setter
                // reads back.
                IPMParameter parameter = new IPMParameter();
                parameter.Name = Name + "curve";
                parameter.Type = IPMParameterType.VECTOR;
                List<double> values = new List<double>();
                foreach (PointF p in _curve)
                {
                    values.Add(p.X);
                    values.Add(p.Y);
                }
                parameter.Value.aVector = values.ToArray();
                _filter.setParameter(parameter);
            }
            UpdateInputOutput(point);
            // Refresh repaints at once, so the new point shows while the mouse is still down.
            _spectrum.Refresh();
        }

        private static int CompareInput(PointF a, PointF b)
        {
            return a.X.CompareTo(b.X);
        }

        /// <summary>
        /// A hook for subclasses to update the readouts for the clicked point; the base does
        /// nothing.
        /// </summary>
        protected virtual void UpdateInputOutput(PointF pt)
        {
        }

        public virtual void HighLight(LchColor c)
        {
            // The base only stores the colour; PaintSpectrum draws it on the next paint.
            HighlightedColor = c;
        }

        /// <summary>Draws the curve and, where a colour is highlighted, a line at its hue.</summary>
        protected void PaintSpectrum(Graphics g)
        {
            Rectangle r = _spectrum.ClientRectangle;
            PointF[] points = new PointF[_curve.Count];
            for (int i = 0; i < points.Length; i++)
                points[i] = new PointF(_curve[i].X * (r.Width - 1), (1 - _curve[i].Y) * (r.Height - 1));
            // DrawLines needs at least two points.
            g.DrawLines(Pens.White, points);
            if (HighlightedColor != null)
                g.DrawLine(Pens.Yellow, (float)(HighlightedColor.h * (r.Width - 1)), 0, (float)(HighlightedColor.h * (r.Width - 1)), r.Height);
        }
    }
}

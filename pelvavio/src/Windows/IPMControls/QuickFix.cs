/*
 * Builds the quick-fix panel: a histogram across the top, three sliders from -100 to 100 stacked
 * 36 px apart beneath it, and in multiple mode a channel choice under the last slider. The
 * histogram, the sliders and the channel choice are all bound to the same filter. The Name setter
 * gives each slider, and the channel choice, its parameter name: the control's name, then a dot,
 * then the part. ShowHistogram and ChannelCount only forward to the histogram.
 */
using System.Drawing;
using System.Windows.Forms;
using pelvavio.Interface;
using pelvavio.Windows.Forms;

namespace pelvavio.Windows.IPMControls
{
    /// <summary>
    /// The quick-fix control: the photo's histogram (when shown) over brightness, contrast and
    /// saturation sliders, written as name.brightness and so on; in multiple mode a channel
    /// choice as name.channel.
    /// </summary>
    public class QuickFix
    {
        private static readonly string[] s_parts = { "brightness", "contrast", "saturation" };
        private pelvavio.Windows.Forms.IPM.Histogram _histogram = new pelvavio.Windows.Forms.IPM.Histogram();
        private pelvavio.Windows.Forms.IPM.Slider[] _sliders = new pelvavio.Windows.Forms.IPM.Slider[s_parts.Length];
        private pelvavio.Windows.Forms.IPM.ComboBox _channel;
        public readonly Panel QuickFixCtrl = new Panel();

        public QuickFix(Filter filter, bool multipleMode)
        {
            _histogram.Location = new Point(0, 0);
            _histogram.Size = new Size(256, 64);
            // The height is 68 for the histogram and its gap, 36 for each of the three sliders and
            // 26 for the channel row, 202 in all; the row is reserved even when there is no
            // channel choice.
            QuickFixCtrl.Size = new Size(260, 68 + 36 * 3 + 26);
            _histogram.Filter = filter;
            QuickFixCtrl.Controls.Add(_histogram);
            for (int i = 0; i < s_parts.Length; i++)
            {
                _sliders[i] = new pelvavio.Windows.Forms.IPM.Slider();
                _sliders[i].Location = new Point(0, 68 + 36 * i);
                _sliders[i].Width = 256;
                _sliders[i].Minimum = -100;
                _sliders[i].Maximum = 100;
                _sliders[i].MinProposed = -100;
                _sliders[i].MaxProposed = 100;
                // The caption is looked up by a language id built from the part name, for example
                // @Application.QuickFix.contrast.
                _sliders[i].Text = Languages.Language.Instance.getStringForId("@Application.QuickFix." + s_parts[i]);
                _sliders[i].Filter = filter;
                QuickFixCtrl.Controls.Add(_sliders[i]);
            }
            if (multipleMode)
            {
                _channel = new pelvavio.Windows.Forms.IPM.ComboBox();
                _channel.Location = new Point(0, 68 + 36 * 3);
                _channel.Width = 100;
                _channel.Filter = filter;
                _channel.Items.AddRange(new object[] { "RGB", "R", "G", "B" });
                QuickFixCtrl.Controls.Add(_channel);
            }
        }

        /// <summary>Names the sliders (and channel choice) after the control.</summary>
        public string Name
        {
            set
            {
                for (int i = 0; i < s_parts.Length; i++)
                    _sliders[i].Name = value + "." + s_parts[i];
                // Without multiple mode there is no channel choice to name.
                if (_channel != null)
                    _channel.Name = value + ".channel";
            }
        }

        public bool ShowHistogram
        {
            set { _histogram.Visible = value; }
        }

        /// <summary>One channel shows luminance, more show the colour channels.</summary>
        public int ChannelCount
        {
            // More than one channel selects RGB; a count of one, zero or less selects Advanced.
            set { _histogram.setVisibleColorChannel(value > 1 ? ColorChannels.RGB : ColorChannels.Advanced); }
        }
    }
}

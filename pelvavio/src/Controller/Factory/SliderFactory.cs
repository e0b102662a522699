using System.Windows.Forms;
using pelvavio.Base;
using pelvavio.Interface;

namespace pelvavio.Controller.Factory
{
    /// <summary>Builds the slider of a &lt;slider&gt; element: its caption, unit and limits.</summary>
    internal class SliderFactory : IControlFactory
    {
        private static SliderFactory _instance = new SliderFactory();

        internal static SliderFactory getInstance()
        {
            return _instance;
        }

        public Control buildFromControlDummy(Filter filter, ControlDummy dummy)
        {
            if (dummy.ControlType != ControlTypes.Slider)
                return null;
            pelvavio.Windows.Forms.IPM.Slider slider = new pelvavio.Windows.Forms.IPM.Slider();
            slider.Name = dummy.Name;
            // A slider without a caption or unit shows none.
            string text = "";
            if (dummy.Attributes["text"] != null)
                text = (string)dummy.Attributes["text"];
            slider.Text = Languages.Language.Instance.getStringForId(text);
            slider.Unit = "";
            if (dummy.Attributes["unit"] != null)
                slider.Unit = (string)dummy.Attributes["unit"];
            slider.Enabled = string.Compare((string)dummy.Attributes["enabled"], "true", true) == 0;
            int limit;
            if (int.TryParse((string)dummy.Attributes["minvalue"], out limit))
                slider.Minimum = slider.MinProposed = limit;
            if (int.TryParse((string)dummy.Attributes["maxvalue"], out limit))
                slider.Maximum = slider.MaxProposed = limit;
            // The filter is set last, so setting the limits writes nothing into it.
            slider.Filter = filter;
            return slider;
        }
    }
}

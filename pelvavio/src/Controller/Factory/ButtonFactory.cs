/*
 * Builds IPM buttons from ControlDummy descriptions and measures the space a caption needs, all
 * through one shared ButtonFactory instance.
 */
using pelvavio.Windows.Forms;
using System;
using System.Linq;
using System.Drawing;
using Languages;
using pelvavio.Windows.Forms.IPM;
using pelvavio.Base;

namespace pelvavio.Controller.Factory
{
    internal class ButtonFactory : IControlFactory
    {
        /// <summary>
        /// Eagerly created single instance; the private constructor leaves getInstance as the only
        /// way to obtain a factory.
        /// </summary>
        private static ButtonFactory _instance = new ButtonFactory();
        private ButtonFactory()
        { }
        static internal ButtonFactory getInstance() { return _instance; }

        public Size getNeededSize(string text)
        {
            pelvavio.Windows.Forms.Button button = new pelvavio.Windows.Forms.Button();
            // A throwaway Forms button supplies the graphics and font for measuring, and both are
            // disposed afterwards.
            Graphics graphics = button.CreateGraphics();
            if (text.StartsWith("@")) text = Language.Instance.getStringForId(text);
            SizeF sizeF = graphics.MeasureString(text, button.Font);
            graphics.Dispose();
            button.Dispose();
            Size result = sizeF.ToSize();
            // Height is capped at 20 and width padded by 10. For example, a measured 57.4 by 15.2
            // truncates to 57 by 15 and returns 67 by 15.
            result.Height = Math.Min(20, result.Height);
            result.Width += 10;
            return result;
        }

        public System.Windows.Forms.Control buildFromControlDummy(pelvavio.Interface.Filter filter, ControlDummy dummy)
        {
            // Any dummy that is not a button yields null.
            if (dummy.ControlType != ControlTypes.Button)
                return null;
            pelvavio.Windows.Forms.IPM.Button button = new pelvavio.Windows.Forms.IPM.Button();
            button.Filter = filter;
            button.PlainButton = true;
            button.Name = dummy.Name;
            if (dummy.Attributes.ContainsKey("enabled"))
                button.Enabled = string.Compare((string)dummy.Attributes["enabled"], "true", true)==0;
            if (dummy.Attributes.ContainsKey("text"))
                button.Text = Language.Instance.getStringForId((string)dummy.Attributes["text"]);
            return button;
        }
    }
}

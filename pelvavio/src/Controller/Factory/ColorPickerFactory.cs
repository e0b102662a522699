/*
 * Builds a ColorPicker control from a control description of type COLOR_PICKER, and returns null
 * for any other type. The factory is a single shared instance. It binds each new picker to the
 * given filter and to the dummy's name. It then wires the picker's show, eyedropper-start and
 * eyedropper-end events to handlers on the ColorPickerController singleton.
 */
using pelvavio.Interface;
using pelvavio.Base;
using System.Windows.Forms;
using pelvavio.Windows.Forms.IPM;

namespace pelvavio.Controller.Factory
{
    internal class ColorPickerFactory : IControlFactory
    {
        private static ColorPickerFactory _instance = new ColorPickerFactory();
        private ColorPickerFactory() { }
        internal static ColorPickerFactory getInstance()
        {
            return _instance;
        }
        public Control buildFromControlDummy(Filter filter, ControlDummy dummy)
        {
            if (dummy.ControlType != ControlTypes.COLOR_PICKER)
            {
                return null;
            }

            // The eyedropper stays off unless an "eyedropper" attribute exists and equals "true"
            // in any letter case. For example, "True" turns it on and "yes" leaves it off.
            bool eyedropper = false;
            if (dummy.Attributes.ContainsKey("eyedropper"))
            {
                eyedropper = (string.Compare((string)dummy.Attributes["eyedropper"], "true", true) == 0);
            }

            ColorPicker pt = new ColorPicker(eyedropper);
            pt.Filter = filter;
            pt.Name = dummy.Name;
            // Enabled uses the same case-insensitive "true" test, applied to the "enabled"
            // attribute.
            pt.Enabled = (string.Compare((string)dummy.Attributes["enabled"], "true", true) == 0);

            pt.ShowColorPicker += ColorPickerController.getInstance().ShowColorPicker;
            pt.StartEyeDropper += ColorPickerController.getInstance().Control_StartDropper;
            pt.EndEyeDropper += ColorPickerController.getInstance().Control_EndDropper;
            return pt;
        }
    }
}

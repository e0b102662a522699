using System;
using System.Windows.Forms;
using pelvavio.Windows.Forms.IPM;

namespace pelvavio.Controller
{
    /// <summary>
    /// Serves the colour pickers of the filter panels: the colour dialog, and the eyedropper
    /// that takes the colour of the next click on the photo.
    /// </summary>
    public class ColorPickerController
    {
        private static ColorPickerController s_instance = new ColorPickerController();

        public static ColorPickerController getInstance()
        {
            return s_instance;
        }

        public void ShowColorPicker(object sender, EventArgs e)
        {
            ColorPicker picker = (ColorPicker)sender;
            using (ColorDialog dialog = new ColorDialog())
            {
                dialog.Color = picker.Color;
                if (dialog.ShowDialog() == DialogResult.OK)
                    picker.SetColor(dialog.Color);
            }
        }

        public void Control_StartDropper(object sender, EventArgs e)
        {
            _dropperPicker = (ColorPicker)sender;
            PhotoView.PendingPick = new Action<System.Drawing.Point, System.Drawing.Point, System.Drawing.Color>(Dropper_Picked);
        }

        // The picker whose eyedropper waits for a click on the photo.
        private ColorPicker _dropperPicker;

        private void Dropper_Picked(System.Drawing.Point image, System.Drawing.Point view, System.Drawing.Color color)
        {
            _dropperPicker.SetColor(color);
            _dropperPicker.EndDropper();
        }

        public void Control_EndDropper(object sender, EventArgs e)
        {
            PhotoView.PendingPick = null;
        }
    }
}

using System;
using System.Drawing;
using System.Windows.Forms;
using pelvavio.Interface;
using pelvavio.Interface.Types;
using pelvavio.Windows.Forms;

namespace pelvavio.Controller.Pipette
{
    /// <summary>What a pipette takes from the photo: the colour, the image point or the view point.</summary>
    public enum Mode
    {
        Color,
        Coordinates,
        ViewCoordinates
    }

    /// <summary>
    /// A button that picks from the next click on the photo and writes what its mode takes into
    /// the filter's parameter of its name.
    /// </summary>
    public class PipetteButton : Control
    {
        public Mode Mode = Mode.Color;
        public Filter Filter;

        public PipetteButton(PlainButton button)
        {
            Size = button.Size;
            button.Location = Point.Empty;
            button.Click += new EventHandler(button_Click);
            Controls.Add(button);
        }

        private void button_Click(object sender, EventArgs e)
        {
            PhotoView.PendingPick = new Action<Point, Point, Color>(Picked);
        }

        private void Picked(Point image, Point view, Color color)
        {
            IPMParameter parameter = new IPMParameter();
            parameter.Name = Name;
            parameter.Type = IPMParameterType.VECTOR;
            parameter.Value.aVector = Mode == Mode.Color ? new double[] { color.R, color.G, color.B }
                : Mode == Mode.Coordinates ? new double[] { image.X, image.Y } : new double[] { view.X, view.Y };
            if (Filter != null)
                Filter.setParameter(parameter);
        }
    }
}

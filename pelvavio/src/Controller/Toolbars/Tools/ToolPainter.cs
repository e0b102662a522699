/*
 * Supplies shared drawing resources for tools. Two handle images are fetched from the image
 * container singleton once, when the class is first initialized. A dashed white pen is built on
 * first request and then reused.
 */
using System.Drawing;
using ImagesCPP;
using pelvavio.Controller.PhotoInteraction;

namespace pelvavio.Controller.Toolbars.Tools
{
    internal class ToolPainter :IToolPainter
    {
        internal static readonly Image s_handle_big
            = ImageContainer.Instance[ImageEnum.handle_big];

        internal static readonly Image s_handle_small
            = ImageContainer.Instance[ImageEnum.handle_small];

        private static Pen _defaultPen = null;
        internal static Pen DefaultDashedPen
        {
            get
            {
                // The pen is created once and the same instance is handed to every caller
                // afterwards, so callers should not dispose or modify it.
                if (_defaultPen == null)
                {
                    _defaultPen = new Pen(System.Drawing.Color.White, 1);
                    _defaultPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    // Dash pattern values are in multiples of the pen width; at width 1 this gives
                    // dashes and gaps four pixels long each.
                    _defaultPen.DashPattern = new float[]{4, 4};
                }
                return _defaultPen;
            }
        }

        #region IToolPainter Members

        public void PaintTool(Graphics g, pelvavio.Controller.PhotoInteraction.ICoordinatesTranslator matrix)
        {
        }
        #endregion

    }
}

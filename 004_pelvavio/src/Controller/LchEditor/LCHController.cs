using System.Drawing;
using System.Windows.Forms;
using pelvavio.Interface;
using pelvavio.Windows.Forms.LchEditor;

namespace pelvavio.Controller.LchEditor
{
    /// <summary>
    /// The LCH control of a filter panel: it hosts the hue page bound to the filter, and a
    /// pipette whose pick (in colour mode) is highlighted on the page.
    /// </summary>
    public class LCHController
    {
        private Filter _filter;
        public string Name = "";
        public pelvavio.Controller.Pipette.Mode Mode = pelvavio.Controller.Pipette.Mode.Color;

        public LCHController(Filter filter)
        {
            _filter = filter;
        }

        public Control GetControl()
        {
            HuePage page = new HuePage();
            page.Filter = _filter;
            Panel control = new Panel();
            control.Name = Name;
            control.Size = new Size(page.Width, page.Height + 24);
            System.Windows.Forms.Button pick = new System.Windows.Forms.Button();
            pick.Text = Languages.Language.Instance.getStringForId("@Application.Lch.Pick");
            pick.Location = new Point(4, page.Height);
            pick.Size = new Size(80, 22);
            pick.Name = "Pick";
            pick.Click += delegate
            {
                PhotoView.PendingPick = (image, view, color) =>
                {
                    if (Mode == pelvavio.Controller.Pipette.Mode.Color)
                        page.HighLight(LchColor.FromColor(color));
                };
            };
            control.Controls.Add(page);
            control.Controls.Add(pick);
            return control;
        }
    }
}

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
            pick.Tag = page;
            pick.Click += new System.EventHandler(pick_Click);
            control.Controls.Add(page);
            control.Controls.Add(pick);
            return control;
        }

        // The page whose pick button was clicked last; the next click on the photo highlights there.
        private HuePage _pickPage;

        private void pick_Click(object sender, System.EventArgs e)
        {
            _pickPage = (HuePage)((Control)sender).Tag;
            PhotoView.PendingPick = new System.Action<Point, Point, Color>(Picked);
        }

        private void Picked(Point image, Point view, Color color)
        {
            if (Mode == pelvavio.Controller.Pipette.Mode.Color)
                _pickPage.HighLight(LchColor.FromColor(color));
        }
    }
}

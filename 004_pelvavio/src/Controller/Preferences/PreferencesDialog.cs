using System.Drawing;
using System.Windows.Forms;
using Languages;

namespace pelvavio.Controller.Preferences
{
    /// <summary>
    /// Edit > Preferences...: the default units and the metadata page. OK keeps both in
    /// Stickinator, and is refused while the metadata date is not valid.
    /// </summary>
    class PreferencesDialog : pelvavio.Windows.Forms.Form
    {
        public const string UNITS = "Preferences.General.DefaultUnits";

        private RadioButton _imperial = new RadioButton { Name = "Imperial", AutoSize = true, Location = new Point(12, 12) };
        private RadioButton _metric = new RadioButton { Name = "Metric", AutoSize = true, Location = new Point(12, 36) };
        private MetaDataContent _metaData = new MetaDataContent { Dock = DockStyle.Fill };

        public PreferencesDialog()
        {
            Text = Language.Instance.getStringForId("@Application.Preferences.Title");
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(460, 440);
            _imperial.Text = Language.Instance.getStringForId("@Application.Preferences.Imperial");
            _metric.Text = Language.Instance.getStringForId("@Application.Preferences.Metric");
            int units = Stickinator.getInstance().GetInteger(UNITS, Language.Instance.IsImperial ? 0 : 1);
            _imperial.Checked = units == 0;
            _metric.Checked = units != 0;
            TabControl pages = new TabControl { Dock = DockStyle.Fill };
            TabPage general = new TabPage(Language.Instance.getStringForId("@Application.Preferences.General"));
            general.Controls.AddRange(new Control[] { _imperial, _metric });
            TabPage metaData = new TabPage(Language.Instance.getStringForId("@Application.Preferences.MetaData"));
            metaData.Controls.Add(_metaData);
            pages.TabPages.AddRange(new[] { general, metaData });
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            Button cancel = new Button { Text = Language.Instance.getStringForId("@Application.Generic.Cancel"), DialogResult = DialogResult.Cancel };
            Button ok = new Button { Text = Language.Instance.getStringForId("@Application.Generic.OK"), Name = "OK" };
            ok.Click += delegate { Accept(); };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            Controls.Add(pages);
            Controls.Add(buttons);
            CancelButton = cancel;
        }

        /// <summary>Keeps the preferences and closes; a wrong date keeps the dialog open.</summary>
        internal bool Accept()
        {
            if (!_metaData.SaveValues())
            {
                new pelvavio.Windows.Forms.PelvavioMessageBox(Language.Instance.getStringForId("@Application.Preferences.WrongDate"),
                    Language.Instance.getStringForId("@Application.Generic.Warning")).ShowDialog(this);
                return false;
            }
            Stickinator.getInstance().SetValue(UNITS, _imperial.Checked ? "0" : "1");
            DialogResult = DialogResult.OK;
            return true;
        }
    }
}

/*
 * Builds a two-tab preferences dialog: a General tab with the imperial or metric choice, and a tab
 * that hosts a MetaDataContent page. The stored unit is read while the dialog is built, and the
 * metadata page loads its own values when the _metaData field is created. OK runs Accept, which
 * saves the metadata first and the unit only after that, and closes the dialog only if both are
 * saved; Cancel and Esc close it without writing anything.
 */
using System;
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
        /// <summary>
        /// Stored as 0 for imperial and 1 for metric.
        /// </summary>
        public const string UNITS = "Preferences.General.DefaultUnits";

        private RadioButton _imperial = new RadioButton();
        private RadioButton _metric = new RadioButton();
        /// <summary>
        /// Created together with the dialog, so its stored values are already loaded when the
        /// constructor runs.
        /// </summary>
        private MetaDataContent _metaData = new MetaDataContent();

        public PreferencesDialog()
        {
            _imperial.Name = "Imperial";
            _imperial.AutoSize = true;
            _imperial.Location = new Point(12, 12);
            _metric.Name = "Metric";
            _metric.AutoSize = true;
            _metric.Location = new Point(12, 36);
            _metaData.Dock = DockStyle.Fill;
            Text = Language.Instance.getStringForId("@Application.Preferences.Title");
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(460, 440);
            _imperial.Text = Language.Instance.getStringForId("@Application.Preferences.Imperial");
            _metric.Text = Language.Instance.getStringForId("@Application.Preferences.Metric");
            // The second argument is the language's default, 0 if IsImperial and 1 otherwise. Any
            // stored value other than 0 selects metric.
            int units = Stickinator.getInstance().GetInteger(UNITS, Language.Instance.IsImperial ? 0 : 1);
            _imperial.Checked = units == 0;
            _metric.Checked = units != 0;
            TabControl pages = new TabControl();
            pages.Dock = DockStyle.Fill;
            TabPage general = new TabPage(Language.Instance.getStringForId("@Application.Preferences.General"));
            general.Controls.AddRange(new Control[] { _imperial, _metric });
            TabPage metaData = new TabPage(Language.Instance.getStringForId("@Application.Preferences.MetaData"));
            metaData.Controls.Add(_metaData);
            pages.TabPages.AddRange(new[] { general, metaData });
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Height = 34;
            Button cancel = new Button();
            cancel.Text = Language.Instance.getStringForId("@Application.Generic.Cancel");
            cancel.DialogResult = DialogResult.Cancel;
            // OK has no DialogResult of its own, so clicking it does not close the form; Accept
            // decides whether it closes.
            Button ok = new Button();
            ok.Text = Language.Instance.getStringForId("@Application.Generic.OK");
            ok.Name = "OK";
            ok.Click += new EventHandler(ok_Click);
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            // The TabControl that fills the form is added before the bottom-docked button strip,
            // so docking places the strip first and the tabs fill the space that is left.
            Controls.Add(pages);
            Controls.Add(buttons);
            CancelButton = cancel;
        }

        private void ok_Click(object sender, EventArgs e)
        {
            Accept();
        }

        /// <summary>Keeps the preferences and closes; a wrong date keeps the dialog open.</summary>
        internal bool Accept()
        {
            // A refused metadata save shows the wrong-date warning over this dialog and returns
            // before the unit is stored, so nothing from either tab is kept.
            if (!_metaData.SaveValues())
            {
                new pelvavio.Windows.Forms.PelvavioMessageBox(Language.Instance.getStringForId("@Application.Preferences.WrongDate"),
                    Language.Instance.getStringForId("@Application.Generic.Warning")).ShowDialog(this);
                return false;
            }
            Stickinator.getInstance().SetValue(UNITS, _imperial.Checked ? "0" : "1");
            // Setting DialogResult closes a dialog shown modally and reports OK to the caller.
            DialogResult = DialogResult.OK;
            return true;
        }
    }
}

using System.Drawing;
using System.Windows.Forms;
using Languages;

namespace pelvavio.Controller.HelpProvider
{
    /// <summary>
    /// What the user typed into a register dialog. All three are "" until then.
    /// </summary>
    public class RegisterInfos
    {
        public string Key = "";
        public string Name = "";
        public string Company = "";
    }

    /// <summary>
    /// Asks for a product key with name and company; the older-version form asks for the key of
    /// the version being upgraded from. OK hands the entries on through RegisterInfos.
    /// </summary>
    public class RegisterDialog : pelvavio.Windows.Forms.Form
    {
        private TextBox _key = new TextBox();
        private TextBox _name = new TextBox();
        private TextBox _company = new TextBox();

        public RegisterDialog(bool oldVersion)
        {
            Text = Language.Instance.getStringForId(oldVersion ? "@Application.Register.OldVersionTitle" : "@Application.Register.Title");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 150);
            _key.Name = "Key";
            _name.Name = "Name";
            _company.Name = "Company";
            AddRow(oldVersion ? "@Application.Register.OldKey" : "@Application.Register.Key", _key, 12);
            AddRow("@Application.Register.Name", _name, 42);
            AddRow("@Application.Register.Company", _company, 72);
            Button ok = new Button();
            ok.Text = Language.Instance.getStringForId("@Application.Generic.OK");
            ok.DialogResult = DialogResult.OK;
            ok.Location = new Point(188, 112);
            Button cancel = new Button();
            cancel.Text = Language.Instance.getStringForId("@Application.Generic.Cancel");
            cancel.DialogResult = DialogResult.Cancel;
            cancel.Location = new Point(272, 112);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private void AddRow(string labelId, TextBox box, int top)
        {
            Label label = new Label();
            label.Text = Language.Instance.getStringForId(labelId);
            label.Location = new Point(12, top + 3);
            label.AutoSize = true;
            Controls.Add(label);
            box.Location = new Point(110, top);
            box.Width = 236;
            Controls.Add(box);
        }

        /// <summary>
        /// Shown only as a modal dialog. Mono makes a form visible when TopLevel is set after its
        /// handle exists, which would stop the next ShowDialog.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            if (!value || Modal)
                base.SetVisibleCore(value);
        }

        public RegisterInfos RegisterInfos
        {
            get
            {
                RegisterInfos infos = new RegisterInfos();
                infos.Key = _key.Text;
                infos.Name = _name.Text;
                infos.Company = _company.Text;
                return infos;
            }
            set
            {
                _key.Text = value.Key;
                _name.Text = value.Name;
                _company.Text = value.Company;
            }
        }
    }

    /// <summary>
    /// A small window that says the program is waiting, shown around a blocking engine call.
    /// </summary>
    public class WaitWindowController
    {
        private pelvavio.Windows.Forms.Form _window;

        public void ShowWindow()
        {
            _window = new pelvavio.Windows.Forms.Form();
            _window.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            _window.ControlBox = false;
            _window.ShowInTaskbar = false;
            _window.TopMost = true;
            _window.ClientSize = new Size(240, 50);
            _window.StartPosition = FormStartPosition.CenterScreen;
            Label label = new Label();
            label.Text = Language.Instance.getStringForId("@Application.Generic.PleaseWait");
            label.Dock = DockStyle.Fill;
            label.TextAlign = ContentAlignment.MiddleCenter;
            _window.Controls.Add(label);
            _window.Show();
        }

        public void CloseWindow()
        {
            if (_window != null)
                _window.Dispose();
            _window = null;
        }
    }
}

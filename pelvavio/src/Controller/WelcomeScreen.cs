/*
 * Builds a small fixed dialog with the welcome logo, an Open image button and a Close button. Open
 * closes the dialog and then asks the main window, taken from ApplicationManager, to open files;
 * Close and Esc only close the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ImagesCPP;
using Languages;

namespace pelvavio.Controller
{
    /// <summary>
    /// Shown when the program starts without photos: the welcome logo, Open image... and Close.
    /// </summary>
    public class WelcomeScreen : pelvavio.Windows.Forms.Form
    {
        public WelcomeScreen()
        {
            Text = Language.Instance.getStringForId("@Application.Welcome.Title");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 200);
            PictureBox logo = new PictureBox();
            // Zoom scales the logo to fit the 300 by 140 box while keeping its proportions.
            logo.Image = ImageContainer.Instance[ImageEnum.welcome_logo];
            logo.SizeMode = PictureBoxSizeMode.Zoom;
            logo.Bounds = new Rectangle(10, 10, 300, 140);
            Controls.Add(logo);
            Button open = new Button();
            open.Text = Language.Instance.getStringForId("@Application.Welcome.OpenImage");
            open.Bounds = new Rectangle(130, 164, 100, 24);
            open.Click += new EventHandler(open_Click);
            Button close = new Button();
            close.Text = Language.Instance.getStringForId("@Application.Generic.Close");
            close.DialogResult = DialogResult.Cancel;
            close.Bounds = new Rectangle(236, 164, 74, 24);
            close.Click += new EventHandler(close_Click);
            Controls.Add(open);
            Controls.Add(close);
            CancelButton = close;
        }

        private void open_Click(object sender, EventArgs e)
        {
            // The dialog closes before OpenFiles runs. The main window must be a MainWindow, or
            // the cast throws InvalidCastException.
            Close();
            ((MainWindow)ApplicationManager.getInstance().getMainWindow()).OpenFiles();
        }

        private void close_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}

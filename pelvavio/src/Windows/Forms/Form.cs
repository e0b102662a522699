using System;
using System.Drawing;
using System.Windows.Forms;

namespace pelvavio.Windows.Forms
{
    /// <summary>
    /// The program's form base: its windows share the text rendering and the placement helper.
    /// </summary>
    public class Form : System.Windows.Forms.Form
    {
        /// <summary>The top left corner that centres a window of that size on the primary screen.</summary>
        public static Point CenterToPrimaryScreen(Size size)
        {
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            return new Point(area.Left + (area.Width - size.Width) / 2, area.Top + (area.Height - size.Height) / 2);
        }
    }

    public static class StaticControl
    {
        /// <summary>How the program's own controls draw their text.</summary>
        public static System.Drawing.Text.TextRenderingHint TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
    }

    /// <summary>
    /// The program's message box: a modal form, so it can be owned by the dialog that raised it.
    /// </summary>
    public class PelvavioMessageBox : Form
    {
        public PelvavioMessageBox(string text, string caption)
            : this(text, caption, MessageBoxButtons.OK, MessageBoxIcon.None)
        {
        }

        public PelvavioMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            Text = caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Label message = new Label();
            message.Text = text;
            message.AutoSize = true;
            message.MaximumSize = new Size(400, 0);
            message.Location = new Point(12, 12);
            Controls.Add(message);
            Size textSize = message.GetPreferredSize(new Size(400, 0));
            ClientSize = new Size(Math.Max(textSize.Width + 24, 260), textSize.Height + 64);
            DialogResult[] results;
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel: results = new[] { DialogResult.OK, DialogResult.Cancel }; break;
                case MessageBoxButtons.YesNo: results = new[] { DialogResult.Yes, DialogResult.No }; break;
                case MessageBoxButtons.YesNoCancel: results = new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel }; break;
                case MessageBoxButtons.RetryCancel: results = new[] { DialogResult.Retry, DialogResult.Cancel }; break;
                case MessageBoxButtons.AbortRetryIgnore: results = new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore }; break;
                default: results = new[] { DialogResult.OK }; break;
            }
            // Right-aligned under the text, the last result rightmost.
            for (int i = results.Length - 1; i >= 0; i--)
            {
                Button button = new Button();
                button.Text = results[i].ToString();
                button.DialogResult = results[i];
                button.Location = new Point(ClientSize.Width - 12 - (results.Length - i) * 84, ClientSize.Height - 36);
                Controls.Add(button);
                if (i == 0)
                    AcceptButton = button;
                if (i == results.Length - 1)
                    CancelButton = button;
            }
        }
    }
}

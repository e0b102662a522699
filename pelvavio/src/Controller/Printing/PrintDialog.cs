/*
 * Offers a drop-down of print sizes and prints the given photo at the chosen size. Print builds a
 * PrintDocument whose PrintPage handler reads the selected size at print time. The handler
 * converts that size to hundredths of an inch, turns it to match the photo's orientation and draws
 * the bitmap centred inside the page margins. With a printer installed, the document goes straight
 * to the default printer; without one it opens in a print preview.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Languages;

namespace pelvavio.Controller.Printing
{
    /// <summary>
    /// File > Print...: the print sizes of the unit preference; the active photo is printed at
    /// the chosen size, or previewed where no printer exists.
    /// </summary>
    class PrintDialog : pelvavio.Windows.Forms.Form
    {
        /// <summary>
        /// Its items are PrintFormat objects, and document_PrintPage casts the selected item back
        /// to that type.
        /// </summary>
        private ComboBox _formats = new ComboBox();
        private Photo _photo;

        public PrintDialog(Photo photo)
        {
            _formats.Name = "Formats";
            _formats.DropDownStyle = ComboBoxStyle.DropDownList;
            _formats.Location = new Point(12, 12);
            _formats.Width = 260;
            _photo = photo;
            Text = Language.Instance.getStringForId("@Application.Printing.Title");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(284, 80);
            // Setting SelectedIndex to 0 throws ArgumentOutOfRangeException if AvailableFormats
            // returns no sizes.
            _formats.Items.AddRange(Formats.AvailableFormats().ToArray());
            _formats.SelectedIndex = 0;
            Button print = new Button();
            print.Text = Language.Instance.getStringForId("@Application.Printing.Print");
            print.Location = new Point(116, 46);
            print.Name = "Print";
            print.Click += new EventHandler(print_Click);
            Button close = new Button();
            close.Text = Language.Instance.getStringForId("@Application.Generic.Close");
            close.DialogResult = DialogResult.Cancel;
            close.Location = new Point(198, 46);
            Controls.AddRange(new Control[] { _formats, print, close });
            CancelButton = close;
        }

        /// <summary>A document that prints the photo at the chosen size, centred on the page.</summary>
        internal PrintDocument CreateDocument()
        {
            PrintDocument document = new PrintDocument();
            // The photo's file name becomes the name of the print job.
            document.DocumentName = _photo.FileName;
            document.PrintPage += new PrintPageEventHandler(document_PrintPage);
            return document;
        }

        private void document_PrintPage(object sender, PrintPageEventArgs e)
        {
            SizeF inches = ((PrintFormat)_formats.SelectedItem).Inches;
            // Page units are hundredths of an inch.
            SizeF size = new SizeF(inches.Width * 100, inches.Height * 100);
            Bitmap bitmap = _photo.Picture.getBitmap();
            // The size is swapped when the orientations differ: a 3000 by 2000 bitmap with a 4 by
            // 6 inch size (400 by 600) prints as 600 by 400. A square bitmap counts as portrait,
            // so it turns any landscape size upright.
            if ((bitmap.Width > bitmap.Height) != (size.Width > size.Height))
                size = new SizeF(size.Height, size.Width);
            Rectangle page = e.MarginBounds;
            // The bitmap is drawn at exactly that size, centred in MarginBounds. With margins 650
            // wide and an image 600 wide, the left edge is page.Left plus 25. A size larger than
            // the margins gives a negative offset and reaches past them. HasMorePages is never
            // set, so one page prints.
            e.Graphics.DrawImage(bitmap, page.Left + (page.Width - size.Width) / 2, page.Top + (page.Height - size.Height) / 2, size.Width, size.Height);
        }

        private void print_Click(object sender, EventArgs e)
        {
            Print();
        }

        private void Print()
        {
            PrintDocument document = CreateDocument();
            // Printing goes to the default printer without a print dialog; the preview is disposed
            // when it closes.
            if (PrinterSettings.InstalledPrinters.Count > 0)
                document.Print();
            else
                using (PrintPreviewDialog preview = new PrintPreviewDialog())
                {
                    preview.Document = document;
                    preview.ShowDialog(this);
                }
        }
    }
}

/*
 * A panel docked on the right that shows the active photo's file name and pixel size in a label,
 * and owns a WatchPointController built over the same content area. ShowPhoto rewrites the label,
 * leaving it empty when there is no photo, and then has the watch points update their readouts.
 */
using System.Drawing;
using System.Windows.Forms;
using pelvavio.Windows.Forms;

namespace pelvavio.Controller.PhotoInfo
{
    /// <summary>
    /// The photo info panel: the active photo's file and size.
    /// </summary>
    public class PhotoInfoWindow : DialogWindowRight
    {
        private System.Windows.Forms.Label _info = new System.Windows.Forms.Label();

        public PhotoInfoWindow(string dialogName)
            : base(dialogName, DialogWindowDockingPosition.Right, DialogWindowDisplayState.Expand, DialogWindowDockingState.Docking)
        {
            _info.Dock = DockStyle.Top;
            _info.Height = 36;
            _info.Name = "Info";
            Size = new Size(306, 150);
            MinSize = Size;
            _collapsedSize = new Size(18, 150);
            WatchPointController = new WatchPointController(_dialogContent);
            _dialogContent.Controls.Add(_info);
        }

        public readonly WatchPointController WatchPointController;

        public void ShowPhoto(Photo photo)
        {
            // Two lines of text, such as "a.jpg" followed by "1600 x 900".
            _info.Text = photo == null ? "" : System.IO.Path.GetFileName(photo.FileName) + "\n"
                + photo.Picture.getBitmap().Width + " x " + photo.Picture.getBitmap().Height;
            WatchPointController.UpdateReadouts();
        }
    }
}

using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace pelvavio.Controller.PhotoInfo
{
    /// <summary>
    /// The watch points of Photo Info: the colour under the pointer while the watch point tool
    /// moves, and up to four kept points with their colours.
    /// </summary>
    public class WatchPointController
    {
        public const int MaxWatchPoints = 4;

        private System.Windows.Forms.Label _pointer = new System.Windows.Forms.Label();
        private System.Windows.Forms.Label[] _readouts = new System.Windows.Forms.Label[MaxWatchPoints];
        private List<Point> _points = new List<Point>();
        private Point? _pending;

        public WatchPointController(Control host)
        {
            _pointer.Dock = DockStyle.Top;
            _pointer.Height = 18;
            _pointer.Name = "Pointer";
            for (int i = MaxWatchPoints - 1; i >= 0; i--)
            {
                _readouts[i] = new System.Windows.Forms.Label();
                _readouts[i].Dock = DockStyle.Top;
                _readouts[i].Height = 16;
                _readouts[i].Name = "WatchPoint" + i;
                host.Controls.Add(_readouts[i]);
            }
            host.Controls.Add(_pointer);
        }

        /// <summary>"x, y: R G B" of the active photo at the image point, "" outside it.</summary>
        private static string Readout(Point at)
        {
            Photo photo = PhotoController.Instance == null ? null : PhotoController.Instance.GetActivePhoto();
            if (photo == null)
                return "";
            Bitmap bitmap = photo.Picture.getBitmap();
            if (!new Rectangle(Point.Empty, bitmap.Size).Contains(at))
                return "";
            Color c = bitmap.GetPixel(at.X, at.Y);
            return string.Format("{0}, {1}: R {2} G {3} B {4}", at.X, at.Y, c.R, c.G, c.B);
        }

        public void Tool_Move(Point position)
        {
            _pending = position;
            _pointer.Text = Readout(position);
        }

        /// <summary>Keeps the pending point on the picture, while fewer than four are kept.</summary>
        public void Tool_Ends()
        {
            if (_pending.HasValue && Readout(_pending.Value) != "" && _points.Count < MaxWatchPoints)
                _points.Add(_pending.Value);
            _pending = null;
            UpdateReadouts();
        }

        public void Tool_Cancels()
        {
            _pending = null;
            _pointer.Text = "";
        }

        /// <summary>Lists the kept points and their colours.</summary>
        public void Tool_ShowDialog()
        {
            UpdateReadouts();
            List<string> readouts = new List<string>();
            foreach (Point point in _points)
                readouts.Add(Readout(point));
            MessageBox.Show(string.Join("\n", readouts.ToArray()), Languages.Language.Instance.getStringForId("@Application.Panel.PhotoInfo"));
        }

        public void UpdateReadouts()
        {
            for (int i = 0; i < MaxWatchPoints; i++)
                _readouts[i].Text = i < _points.Count ? Readout(_points[i]) : "";
        }
    }
}

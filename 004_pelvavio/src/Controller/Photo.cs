using System;
using System.Drawing;
using System.Windows.Forms;
using pelvavio.Interface;

namespace pelvavio.Controller
{
    /// <summary>
    /// One open photo: the engine's picture and its filter chain, shown in a tab page of the
    /// main window.
    /// </summary>
    public class Photo
    {
        public Picture Picture;
        public FilterChain FilterChain;
        public TabPage TabPage;
        public PhotoView View;
        public readonly EditList.EditListController EditListController;

        public Photo(Engine engine, string path)
        {
            Picture = engine.createPicture(path);
            FilterChain = engine.createFilterChain(true);
            FilterChain.setPicture(Picture, true);
            EditListController = new EditList.EditListController(this);
            View = new PhotoView(this);
            TabPage = new TabPage(System.IO.Path.GetFileName(path));
            TabPage.Tag = this;
            TabPage.Controls.Add(View);
        }

        private Bitmap _thumbnail;

        /// <summary>Shows the photo's thumbnail in the birds-eye panel; force makes it anew.</summary>
        public void RefreshThumbnail(bool force)
        {
            if (_thumbnail == null || force)
            {
                if (_thumbnail != null)
                    _thumbnail.Dispose();
                Bitmap bitmap = Picture.getBitmap();
                double scale = Math.Min(300.0 / bitmap.Width, 85.0 / bitmap.Height);
                _thumbnail = new Bitmap(bitmap, Math.Max(1, (int)(bitmap.Width * scale)), Math.Max(1, (int)(bitmap.Height * scale)));
            }
            ((MainWindow)ApplicationManager.getInstance().getMainWindow()).ShowThumbnail(_thumbnail);
        }

        public string FileName
        {
            get { return Picture.getFileName(); }
        }

        public void Close()
        {
            TabPage.Dispose();
            if (_thumbnail != null)
                _thumbnail.Dispose();
            FilterChain.eraseFilterChain();
            Picture.erase();
        }
    }

    /// <summary>
    /// Shows a photo scaled to fit, centred.
    /// </summary>
    public class PhotoView : Control
    {
        private Photo _photo;

        public PhotoView(Photo photo)
        {
            _photo = photo;
            Dock = DockStyle.Fill;
            BackColor = Color.FromArgb(64, 64, 64);
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
        }

        /// <summary>Where the picture lies in the view.</summary>
        public Rectangle ImageBounds
        {
            get
            {
                Bitmap bitmap = _photo.Picture.getBitmap();
                double scale = Math.Min(1.0, Math.Min((double)Width / bitmap.Width, (double)Height / bitmap.Height));
                int w = (int)(bitmap.Width * scale), h = (int)(bitmap.Height * scale);
                return new Rectangle((Width - w) / 2, (Height - h) / 2, w, h);
            }
        }

        /// <summary>
        /// What the next click on a photo picks for (an eyedropper or pipette): it gets the
        /// image point, the view point and the colour there.
        /// </summary>
        public static Action<Point, Point, Color> PendingPick;

        /// <summary>The image pixel under a point of the view.</summary>
        public Point ToImage(Point view)
        {
            Rectangle bounds = ImageBounds;
            Bitmap bitmap = _photo.Picture.getBitmap();
            return new Point((view.X - bounds.X) * bitmap.Width / Math.Max(1, bounds.Width), (view.Y - bounds.Y) * bitmap.Height / Math.Max(1, bounds.Height));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Point image = ToImage(e.Location);
            Bitmap bitmap = _photo.Picture.getBitmap();
            Action<Point, Point, Color> pick = PendingPick;
            if (pick != null && new Rectangle(Point.Empty, bitmap.Size).Contains(image))
            {
                PendingPick = null;
                pick(image, e.Location, bitmap.GetPixel(image.X, image.Y));
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Picture.IsValid(_photo.Picture))
                e.Graphics.DrawImage(_photo.Picture.getBitmap(), ImageBounds);
        }
    }
}

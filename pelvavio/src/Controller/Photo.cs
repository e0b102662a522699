/*
 * Binds an opened file to its engine picture and filter chain, and to the tab page and view that
 * show it. The constructor makes the picture and hands it to a new chain. It then builds the edit
 * list controller and view from the finished photo and tags the tab page with it. PhotoView fits
 * the bitmap into itself, centred and never enlarged, and translates between view and image
 * pixels. Mouse presses go either to a pending pick or to the active tool, in image coordinates.
 */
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
            // The chain receives the picture before the edit list controller and view are built
            // from this photo, so both start with a chain that already holds it.
            FilterChain.setPicture(Picture, true);
            EditListController = new EditList.EditListController(this);
            View = new PhotoView(this);
            TabPage = new TabPage(System.IO.Path.GetFileName(path));
            // PhotoController finds the photo of the selected tab through this Tag.
            TabPage.Tag = this;
            TabPage.Controls.Add(View);
        }

        /// <summary>
        /// A scaled copy for the birds-eye panel, cached between calls and disposed by this photo
        /// when it is replaced.
        /// </summary>
        private Bitmap _thumbnail;

        /// <summary>The photo's colours at its black and white points, by UpdateBlackAndWhitePoint.</summary>
        public Color BlackPointColor;
        public Color WhitePointColor;

        /// <summary>Takes the colours at the chain's (last) black and white points.</summary>
        public void UpdateBlackAndWhitePoint()
        {
            Bitmap bitmap = Picture.getBitmap();
            // Filters are visited in chain order, and a later filter of the same kind overwrites
            // an earlier one; if none matches, the colour keeps its previous value, Color.Empty at
            // first.
            foreach (Interface.Filter filter in FilterChain.getFilters())
            {
                Point at = PhotoInteraction.HandleToolObserver.Position(filter);
                // Points outside the bitmap are skipped because GetPixel rejects coordinates out
                // of range.
                if (!new Rectangle(Point.Empty, bitmap.Size).Contains(at))
                    continue;
                if (filter.getKind() == "blackpoint")
                    BlackPointColor = bitmap.GetPixel(at.X, at.Y);
                else if (filter.getKind() == "whitepoint")
                    WhitePointColor = bitmap.GetPixel(at.X, at.Y);
            }
        }

        /// <summary>Shows the photo's thumbnail in the birds-eye panel; force makes it anew.</summary>
        public void RefreshThumbnail(bool force)
        {
            if (_thumbnail == null || force)
            {
                if (_thumbnail != null)
                    _thumbnail.Dispose();
                Bitmap bitmap = Picture.getBitmap();
                // Fits the thumbnail in 300 by 85 pixels, keeping the aspect: a 1200 x 800 picture
                // gets scale min(0.25, 0.10625) = 0.10625, giving 127 x 85. Math.Max keeps a very
                // thin side at one pixel, as with 10000 x 10.
                double scale = Math.Min(300.0 / bitmap.Width, 85.0 / bitmap.Height);
                _thumbnail = new Bitmap(bitmap, Math.Max(1, (int)(bitmap.Width * scale)), Math.Max(1, (int)(bitmap.Height * scale)));
            }
            ((MainWindow)ApplicationManager.getInstance().getMainWindow()).ShowThumbnail(_thumbnail);
        }

        public string FileName
        {
            get { return Picture.getFileName(); }
        }
    }

    /// <summary>
    /// Shows a photo scaled to fit, centred.
    /// </summary>
    public class PhotoView : Control, PhotoInteraction.ICoordinatesTranslator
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
                // Capped at 1 so smaller pictures keep their own size; a 1600 x 900 bitmap in an
                // 800 x 600 view gets scale 0.5, size 800 x 450 and top-left (0, 75).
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
            // Integer arithmetic truncates, and points outside the picture map outside the bitmap,
            // even to negative values. With the example above, view (400, 300) maps to image (800,
            // 450). Math.Max avoids dividing by zero when the view has no room.
            return new Point((view.X - bounds.X) * bitmap.Width / Math.Max(1, bounds.Width), (view.Y - bounds.Y) * bitmap.Height / Math.Max(1, bounds.Height));
        }

        public Point ToView(Point image)
        {
            Rectangle bounds = ImageBounds;
            Bitmap bitmap = _photo.Picture.getBitmap();
            return new Point(bounds.X + image.X * bounds.Width / bitmap.Width, bounds.Y + image.Y * bounds.Height / bitmap.Height);
        }

        /// <summary>
        /// Every tool call gets the buttons, this photo and the position already in image pixels.
        /// </summary>
        private Toolbars.Tools.ToolParameters Parameters(MouseEventArgs e)
        {
            Toolbars.Tools.ToolParameters prms = new Toolbars.Tools.ToolParameters();
            prms.Buttons = e.Button;
            prms.Photo = _photo;
            prms.Position = ToImage(e.Location);
            return prms;
        }

        /// <summary>A pending pick takes the press; otherwise the active tool begins.</summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Point image = ToImage(e.Location);
            Bitmap bitmap = _photo.Picture.getBitmap();
            // The pick is copied and cleared before it runs, so it fires once and the callback may
            // set a new pick. A press outside the picture leaves the pick pending and goes to the
            // active tool.
            Action<Point, Point, Color> pick = PendingPick;
            if (pick != null && new Rectangle(Point.Empty, bitmap.Size).Contains(image))
            {
                PendingPick = null;
                pick(image, e.Location, bitmap.GetPixel(image.X, image.Y));
                return;
            }
            ApplicationManager.getInstance().getToolbarManager().ActiveTool.beginTool(Parameters(e));
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Toolbars.Tools.ToolBase tool = ApplicationManager.getInstance().getToolbarManager().ActiveTool;
            Cursor = tool.getCursor(false);
            tool.moveTool(Parameters(e));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            ApplicationManager.getInstance().getToolbarManager().ActiveTool.endTool(Parameters(e));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!Picture.IsValid(_photo.Picture))
                return;
            e.Graphics.DrawImage(_photo.Picture.getBitmap(), ImageBounds);
            // The control points' handles, the current one big.
            new Toolbars.Tools.ToolPainter().PaintTool(e.Graphics, this);
            foreach (Interface.Filter filter in _photo.FilterChain.getFilters())
                if (PhotoInteraction.HandleToolObserver.IsControlPoint(filter))
                {
                    // The edit list's current point gets the big handle; all others get the small
                    // one.
                    Image handle = filter == _photo.EditListController.CurrentPoint ? Toolbars.Tools.ToolPainter.s_handle_big : Toolbars.Tools.ToolPainter.s_handle_small;
                    Point at = ToView(PhotoInteraction.HandleToolObserver.Position(filter));
                    e.Graphics.DrawImage(handle, at.X - handle.Width / 2, at.Y - handle.Height / 2);
                }
        }
    }
}

using System;
using System.Drawing;
using pelvavio.Controller.Toolbars.Tools;
using pelvavio.Interface;
using pelvavio.Interface.Types;

namespace pelvavio.Controller.PhotoInteraction
{
    /// <summary>Turns points between the photo's pixels and the view that shows it.</summary>
    public interface ICoordinatesTranslator
    {
        Point ToImage(Point view);
        Point ToView(Point image);
    }

    /// <summary>Paints a tool's marks over the photo.</summary>
    public interface IToolPainter
    {
        void PaintTool(Graphics g, ICoordinatesTranslator matrix);
    }

    /// <summary>
    /// What the handle tools do to the photo's chain: a press adds a control point of the
    /// tool's kind where the pointer is, or takes the one already under it; the release moves
    /// the taken point there. The placed or taken point becomes the photo's current point.
    /// </summary>
    public static class HandleToolObserver
    {
        /// <summary>How near, in image pixels, a press must be to take an existing point.</summary>
        public const int GrabDistance = 6;

        private static Filter s_grabbed;

        public static void beginToolBPHandle(ToolParameters prms) { Place(prms, "blackpoint"); }
        public static void beginToolWPHandle(ToolParameters prms) { Place(prms, "whitepoint"); }
        public static void beginToolNPHandle(ToolParameters prms) { Place(prms, "neutralpoint"); }
        public static void beginToolAdjustColorHandle(ToolParameters prms) { Place(prms, "colorpoint"); }
        public static void beginToolRedEyeHandle(ToolParameters prms) { Place(prms, "redeye"); }

        /// <summary>A selection point adds to (modifier 1) or takes from (0) the selection.</summary>
        public static void beginToolSelectionHandle(ToolParameters prms, int modifier)
        {
            if (Place(prms, "selection"))
                Set(s_grabbed, "mode", modifier);
        }

        /// <summary>Takes the control point under the pointer, if there is one; it becomes current.</summary>
        public static bool Grab(ToolParameters prms)
        {
            s_grabbed = PointAt(prms.Photo, prms.Position);
            if (s_grabbed != null)
                prms.Photo.EditListController.CurrentPoint = s_grabbed;
            return s_grabbed != null;
        }

        /// <summary>Adds a point of the kind, or takes the one under the pointer; true when one was added.</summary>
        private static bool Place(ToolParameters prms, string kind)
        {
            if (Grab(prms))
                return false;
            // A click beside the picture places nothing.
            if (!new Rectangle(Point.Empty, prms.Photo.Picture.getBitmap().Size).Contains(prms.Position))
                return false;
            s_grabbed = ApplicationManager.getInstance().getEngine().createControlPoint(kind);
            Set(s_grabbed, "x", prms.Position.X);
            Set(s_grabbed, "y", prms.Position.Y);
            prms.Photo.FilterChain.addFilter(s_grabbed);
            prms.Photo.EditListController.CurrentPoint = s_grabbed;
            Refresh(prms.Photo);
            return true;
        }

        /// <summary>Moves the taken point to where the button was released.</summary>
        public static void endHandle(ToolParameters prms)
        {
            Filter grabbed = s_grabbed;
            s_grabbed = null;
            if (grabbed == null || Position(grabbed) == prms.Position)
                return;
            prms.Photo.FilterChain.setUndoSectionBegin();
            Set(grabbed, "x", prms.Position.X);
            Set(grabbed, "y", prms.Position.Y);
            prms.Photo.FilterChain.setUndoSectionEnd();
            Refresh(prms.Photo);
        }

        public static bool IsControlPoint(Filter filter)
        {
            return filter.getKind() != "filter";
        }

        public static Point Position(Filter point)
        {
            return new Point(point.getParameter("x").Value.aInt, point.getParameter("y").Value.aInt);
        }

        /// <summary>The topmost control point near the image point, null when none is.</summary>
        public static Filter PointAt(Photo photo, Point image)
        {
            Filter[] filters = photo.FilterChain.getFilters();
            for (int i = filters.Length - 1; i >= 0; i--)
            {
                if (!IsControlPoint(filters[i]))
                    continue;
                Point p = Position(filters[i]);
                if (Math.Abs(p.X - image.X) <= GrabDistance && Math.Abs(p.Y - image.Y) <= GrabDistance)
                    return filters[i];
            }
            return null;
        }

        private static void Set(Filter filter, string name, int value)
        {
            IPMParameter parameter = new IPMParameter();
            parameter.Name = name;
            parameter.Value.aInt = value;
            filter.setParameter(parameter);
        }

        private static void Refresh(Photo photo)
        {
            ApplicationManager.getInstance().getEditListWindow().EditListViewManager.ShowPhoto(photo);
            photo.View.Invalidate();
        }
    }
}

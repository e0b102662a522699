/*
 * Builds the panel that shows one filter's controls from that filter's XML layout. LayoutParser
 * first turns the layout into a tree of ControlDummy nodes. Stack and Place then walk that tree.
 * Rows, columns and tab pages only arrange their children, while every other node is offered to
 * each factory in turn until one creates a control. Each placement returns the room it took, so
 * the parent can place the next element 4 pixels further on. Once every control is on the panel,
 * UpdateContent fills each of them from the filter's current values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using pelvavio.Base;
using pelvavio.Interface;
using pelvavio.Windows.Forms;

namespace pelvavio.Controller.Factory
{
    /// <summary>
    /// A filter's panel built from its layout; UpdateContent shows the filter's values again in
    /// every control on it.
    /// </summary>
    public class FilterPanel : Panel, IFilterControl
    {
        public Filter Filter;

        public FilterPanel()
        {
            // Lets BackColor be set to Color.Transparent, which a plain Panel rejects.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        public void UpdateContent()
        {
            UpdateContent(this);
        }

        /// <summary>
        /// Walks the whole control tree depth first. A nested FilterPanel is not asked to refresh
        /// itself, because its children are reached by this same recursion, so every IFilterControl
        /// below the top panel refreshes exactly once.
        /// </summary>
        private static void UpdateContent(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                if (c is IFilterControl && !(c is FilterPanel))
                    ((IFilterControl)c).UpdateContent();
                UpdateContent(c);
            }
        }
    }

    /// <summary>
    /// Builds a filter's panel from its layout description: every registered factory is asked
    /// in turn for each control; rows lay their cells side by side, cols and pages stack them.
    /// </summary>
    internal static class FilterControlBuilder
    {
        /// <summary>
        /// Pixels between neighbouring elements and between the panel edge and its content.
        /// </summary>
        private const int Gap = 4;

        /// <summary>
        /// The order counts: Place takes the first factory that returns a control for a node, so a
        /// factory listed earlier wins any node that two of them would accept.
        /// </summary>
        private static readonly IControlFactory[] s_factories =
        {
            LabelFactory.getInstance(), CheckBoxFactory.getInstance(), ComboBoxFactory.getInstance(), TextBoxFactory.getInstance(),
            ButtonFactory.getInstance(), ListBoxFactory.getInstance(), ColorPickerFactory.getInstance(), EyedropperFactory.getInstance(),
            HistogramFactory.getInstance(), ImageLabelFactory.getInstance(), LchFactory.getInstance(), DustOffFactory.getInstance(),
            ToneCurveFactory.getInstance(), TwinSlopeViewFactory.getInstance(), TabFactory.getInstance(), SliderFactory.getInstance()
        };

        public static T Build<T>(Filter filter, string layout) where T : FilterPanel, new()
        {
            // The new() constraint lets callers receive their own FilterPanel subclass.
            T panel = new T();
            panel.Filter = filter;
            // Stack returns the far right and bottom edges measured from the panel's corner, so
            // adding one more Gap leaves the same margin on the right and bottom as on the left
            // and top. For example, two 50 by 20 labels stacked from (4,4) end at (54,48), and the
            // panel becomes 58 by 52.
            panel.Size = Stack(panel, filter, LayoutParser.Parse(layout), new Point(Gap, Gap)) + new Size(Gap, Gap);
            // Runs only after every control has been added, so each control shows the filter's
            // values from the start.
            panel.UpdateContent();
            return panel;
        }

        /// <summary>Lays the elements one under the other from origin; gives the space they take.</summary>
        private static Size Stack(Control parent, Filter filter, List<ControlDummy> elements, Point origin)
        {
            // Even an element that takes no room still moves y down by one Gap.
            int width = 0, y = origin.Y;
            foreach (ControlDummy element in elements)
            {
                Size size = Place(parent, filter, element, new Point(origin.X, y));
                width = Math.Max(width, size.Width);
                y += size.Height + Gap;
            }
            // Returns the far edges rather than a size. Subtracting one Gap removes the gap after
            // the last element. With no elements, y - Gap is less than origin.Y, so the result is
            // the origin itself.
            return new Size(origin.X + width, Math.Max(origin.Y, y - Gap));
        }

        private static Size Place(Control parent, Filter filter, ControlDummy element, Point at)
        {
            switch (element.ControlType)
            {
                case ControlTypes.Col:
                case ControlTypes.TabPage:
                    // Stack gives edges relative to the parent, so subtracting the starting point
                    // turns them into this column's own size.
                    return Stack(parent, filter, element.Children, at) - new Size(at);
                case ControlTypes.Row:
                    // Cells are laid left to right on one baseline, and the row is as tall as its
                    // tallest cell.
                    int x = at.X, height = 0;
                    foreach (ControlDummy cell in element.Children)
                    {
                        Size size = Place(parent, filter, cell, new Point(x, at.Y));
                        x += size.Width + Gap;
                        height = Math.Max(height, size.Height);
                    }
                    // For cells 30 and 40 wide starting at x = 4, x ends at 82, giving 82 - 4 - 4
                    // = 74, which is 30 + 4 + 40. For an empty row the sum comes to -4, so it is
                    // clamped to 0.
                    return new Size(Math.Max(0, x - Gap - at.X), height);
            }
            Control control = null;
            foreach (IControlFactory factory in s_factories)
                if ((control = factory.buildFromControlDummy(filter, element)) != null)
                    break;
            // When no factory knows the node, it takes no room and nothing is added to the parent.
            if (control == null)
                return Size.Empty;
            // A tab control sizes itself from its pages, so it skips NeededSize and the tooltip
            // step below.
            if (element.ControlType == ControlTypes.TabControl)
                return PlaceTab(parent, filter, element, control, at);
            control.Size = NeededSize(filter, element, control);
            control.Location = at;
            if (element.Attributes.ContainsKey("tooltip"))
                new ToolTip().SetToolTip(control, Languages.Language.Instance.getStringForId((string)element.Attributes["tooltip"]));
            parent.Controls.Add(control);
            return control.Size;
        }

        /// <summary>The tab's other controls above it, its pages filled in turn.</summary>
        private static Size PlaceTab(Control parent, Filter filter, ControlDummy tab, Control control, Point at)
        {
            List<ControlDummy> pages = new List<ControlDummy>();
            List<ControlDummy> others = new List<ControlDummy>();
            foreach (ControlDummy child in tab.Children)
                if (child.ControlType == ControlTypes.TabPage)
                    pages.Add(child);
                else
                    others.Add(child);
            // Children of the tab node that are not tab pages are stacked above the tab control,
            // which then starts one Gap below them.
            Size above = others.Count == 0 ? Size.Empty : Stack(parent, filter, others, at) - new Size(at);
            control.Location = new Point(at.X, at.Y + (above.Height > 0 ? above.Height + Gap : 0));
            Size content = Size.Empty;
            for (int i = 0; i < pages.Count; i++)
            {
                // Page i of the control is filled with tabpage node i. This requires the factory
                // to have created at least as many pages as the layout has tabpage nodes, in the
                // same order.
                Control page = control is pelvavio.Windows.Forms.IPM.TabControl
                    ? (Control)((pelvavio.Windows.Forms.IPM.TabControl)control).Pages[i]
                    : ((System.Windows.Forms.TabControl)control).TabPages[i];
                // Each page gets its own 4-pixel inner margin from its own corner.
                Size size = Stack(page, filter, pages[i].Children, new Point(Gap, Gap));
                // Every page adds one Gap on the right and bottom, and the largest page decides
                // the content size.
                content = new Size(Math.Max(content.Width, size.Width + Gap), Math.Max(content.Height, size.Height + Gap));
            }
            pelvavio.Windows.Forms.IPM.TabControl switched = control as pelvavio.Windows.Forms.IPM.TabControl;
            // Every page of this tab control is given the content size, so switching pages never
            // changes the layout. The control is made wide enough for both the pages and the
            // selector, and tall enough for the pages plus the selector strip.
            if (switched != null)
            {
                foreach (Panel page in switched.Pages)
                    page.Size = content;
                control.Size = new Size(Math.Max(content.Width, switched.Selector == null ? 0 : switched.Selector.Width), content.Height + switched.SelectorHeight);
            }
            else
                control.Size = content + new Size(8, 28);
            parent.Controls.Add(control);
            // Height runs from the starting point to the tab control's bottom, so it includes the
            // controls stacked above the tab.
            return new Size(Math.Max(above.Width, control.Width), control.Bottom - at.Y);
        }

        /// <summary>The size the control wants, from its factory's size helpers where there are some.</summary>
        private static Size NeededSize(Filter filter, ControlDummy element, Control control)
        {
            // When there is no text attribute, the size helpers measure an empty string.
            string text = "";
            if (element.Attributes["text"] != null)
                text = (string)element.Attributes["text"];
            switch (element.ControlType)
            {
                case ControlTypes.Label: return LabelFactory.getInstance().getNeededSize(text, FontTypes.Default);
                case ControlTypes.CHECKBOX: return CheckBoxFactory.getInstance().getNeededSize(text);
                case ControlTypes.Button: return ButtonFactory.getInstance().getNeededSize(text);
                // A combo box is as wide as its widest item needs, as measured by ComboBoxFactory,
                // and 3 pixels taller than its measured text.
                case ControlTypes.ComboBox: return new Size(ComboBoxFactory.getNeededWidth(element.Node, filter), ComboBoxFactory.getNeededSize(text).Height + 3);
                case ControlTypes.TextBoxType: return new Size(80, 20);
            }
            // Any other kind keeps the size its factory gave it.
            return control.Size;
        }
    }
}

/*
 * Builds an ImageLabel for control descriptions of type IMAGE_LABEL. It first reads an optional
 * alignment attribute. It then asks the filter for a native bitmap handle stored under the dummy's
 * name and wraps that handle in a GDI+ Image. The result is null for any other control type, for a
 * null filter, or when anything fails while the bitmap or label is being created.
 */
using pelvavio.Interface;
using pelvavio.Base;
using System.Windows.Forms;
using System.Drawing;
using System;
using pelvavio.Windows.Forms;
using pelvavio.Windows.Forms.IPM;

namespace pelvavio.Controller.Factory
{
    internal class ImageLabelFactory : IControlFactory
    {
        private static ImageLabelFactory _instance = new ImageLabelFactory();
        private ImageLabelFactory() { }
        internal static ImageLabelFactory getInstance()
        {
            return _instance;
        }
        public Control buildFromControlDummy(Filter filter, ControlDummy dummy)
        {
            if (dummy.ControlType != ControlTypes.IMAGE_LABEL)
            {
                return null;
            }

            string name = dummy.Name;

            // The alignment match is exact and case-sensitive. A missing attribute, or a value
            // such as "Center" or "middle", leaves the alignment at None.
            ImageLabelAlignment alignment = ImageLabelAlignment.None;
            if (dummy.Attributes.ContainsKey("alignment"))
            {
                string align = (string)dummy.Attributes["alignment"];
                if (align == "center")
                {
                    alignment = ImageLabelAlignment.Center;
                }
                else if (align == "left")
                {
                    alignment = ImageLabelAlignment.Left;
                }
                else if (align == "right")
                {
                    alignment = ImageLabelAlignment.Right;
                }
                else if (align == "top")
                {
                    alignment = ImageLabelAlignment.Top;
                }
                else if (align == "bottom")
                {
                    alignment = ImageLabelAlignment.Bottom;
                }
            }

            try
            {
                // With no filter there is no source for the bitmap, so no label is built.
                if (filter == null)
                {
                    return null;
                }

                IntPtr pdata;
                // The filter returns the bitmap as a handle through the out parameter, and
                // Image.FromHbitmap turns that handle into an Image.
                filter.getBitmapHandle(name, out pdata);

                Image bitmap =Image.FromHbitmap(pdata);

                ImageLabel imctrl = new ImageLabel(bitmap,alignment);

                return imctrl;
            }
            catch { }

            return null;
        }
    }
}

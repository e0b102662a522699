/*
 * Creates IPM Label controls and measures label text. buildFromControlDummy reads name, enabled,
 * text, colour and alignment from a ControlDummy. buildControl builds a Label directly from a
 * "label" XML element and its textitem children. The two size methods measure text in the label
 * font at a given maximum width. One shared instance is reached through getInstance.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;
using pelvavio.Base;
using pelvavio.Windows.Forms;
using pelvavio.Windows.Forms.IPM;
using pelvavio.Interface;
using pelvavio.Interface.Types;
using Languages;

namespace pelvavio.Controller.Factory
{
    internal class LabelFactory : IControlFactory
    {
        #region member

        private static LabelFactory _instance =
            new LabelFactory();

        #endregion member

        private LabelFactory()
        { }

        internal static LabelFactory getInstance()
        {
            return _instance;
        }

        /// <summary>
        /// Measures with LabelFont, or with Arial12px when ft is Arial. A text starting with "@" is
        /// resolved first.
        /// </summary>
        internal Size getNeededSize(string text, FontTypes ft)
        {
            if (text.StartsWith("@"))
                text = Language.Instance.getStringForId(text);

            Font f = FontCollection.LabelFont;

            if (ft == FontTypes.Arial)
                f = FontCollection.Arial12px;

            return pelvavio.Windows.Forms.Label.NeededSize(text, f, 230); //fixed for the moment
        }

        /// <summary>
        /// Returns a full Size, not just a width. The first textitem child with a text attribute is
        /// resolved and measured at maxWidth. If there is none, an empty string is measured.
        /// </summary>
        internal Size getNeededWidth(XmlNode node, Filter filter, int maxWidth)
        {
            string text = "";
            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                XmlNode n = node.ChildNodes[i];
                if (n.Name.CompareTo("textitem") == 0 && n.Attributes.GetNamedItem("text") != null)
                {
                    text = n.Attributes.GetNamedItem("text").Value;
                    text = Language.Instance.getStringForId(text);
                    break;
                }
            }

            return pelvavio.Windows.Forms.Label.NeededSize(text, FontCollection.LabelFont, maxWidth);
        }

        #region IControlFactory Members

        public Control buildFromControlDummy(Filter filter, ControlDummy dummy)
        {
            if (dummy.ControlType != Base.ControlTypes.Label)
                return null;

            pelvavio.Windows.Forms.IPM.Label l = new pelvavio.Windows.Forms.IPM.Label();
            l.Filter = filter;
            l.Name = dummy.Name;

            if (string.Compare(l.Name, "dialogtitle", true) == 0)
            {
                l.Font = FontCollection.Arial11pxFont;
                l.ForeColor = ColorCollection.ShadowPaletteText;
            }

            l.Enabled = string.Compare((string)dummy.Attributes["enabled"], "true", true) == 0;

            if (dummy.Attributes.ContainsKey("text"))
            {
                l.Text = Language.Instance.getStringForId((string)dummy.Attributes["text"]);
            }
            else
            {
                l.Text = "";
            }

            if (dummy.Attributes.ContainsKey("highlight")
                && string.Compare((string)dummy.Attributes["highlight"], "true", true) == 0)
            {
                l.ForeColor = Color.Red;
            }

            // Applied after highlight, so an explicit colour wins over red. The value is prefixed
            // with an opaque alpha byte and parsed as hex: "336699" becomes 0xff336699, which is
            // alpha 255, red 0x33, green 0x66 and blue 0x99. More than six digits no longer fit in
            // an int, and the parse throws.
            if (dummy.Attributes.ContainsKey("color"))
            {
                l.ForeColor = Color.FromArgb(
                    int.Parse("ff" + (string)dummy.Attributes["color"],
                    System.Globalization.NumberStyles.HexNumber));
            }

            if (dummy.Attributes.ContainsKey("align"))
            {
                // Matched in lower case. Any value other than right or center falls back to left.
                string align = ((string)dummy.Attributes["align"]).ToLower();
                switch (align)
                {
                    case "right": l.TextAlign = ContentAlignment.MiddleRight;
                        break;
                    case "center": l.TextAlign = ContentAlignment.MiddleCenter;
                        break;
                    default: l.TextAlign = ContentAlignment.MiddleLeft;
                        break;
                }
            }
            else
            {
                l.TextAlign = ContentAlignment.MiddleLeft;
            }

            return l;
        }

        /// <summary>
        /// Returns null for any node that is not a "label" element. Each textitem child may set the
        /// name and the text, so with several children the last one wins.
        /// </summary>
        public Control buildControl(XmlNode node)
        {
            if (node.NodeType != XmlNodeType.Element ||
                node.Name.CompareTo("label") != 0) return null;

            pelvavio.Windows.Forms.IPM.Label l = new pelvavio.Windows.Forms.IPM.Label();

            if (node.Attributes.GetNamedItem("enabled") != null)
            {
                // Compared with Boolean.TrueString, ignoring case. Without the attribute, Enabled
                // keeps the Label's default.
                l.Enabled = string.Compare(node.Attributes["enabled"].Value, Boolean.TrueString, true) == 0;
            }

            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                XmlNode n = node.ChildNodes[i];

                if (n.Name.CompareTo("textitem") == 0)
                {
                    XmlNode name = n.Attributes.GetNamedItem("name");
                    if (name != null)
                    {
                        l.Name = name.Value;
                    }

                    // Here the title style is a bold copy of the current font in gray 127,127,127.
                    // buildFromControlDummy uses a different font and colour for the same name.
                    if (l.Name.ToLower().CompareTo("dialogtitle") == 0)
                    {
                        l.Font =
                            new Font(l.Font.FontFamily, l.Font.SizeInPoints, FontStyle.Bold);
                        l.ForeColor = Color.FromArgb(127, 127, 127);
                    }

                    string text = "";

                    if (n.Attributes.GetNamedItem("text") != null)
                    {
                        text = n.Attributes.GetNamedItem("text").Value;
                        text = Language.Instance.getStringForId(text);
                    }

                    l.Text = text;
                }
            }

            XmlNode highlight = node.Attributes.GetNamedItem("highlight");
            if (highlight != null && string.Compare(highlight.Value, "true", true) == 0)
            {
                l.ForeColor = Color.Red;
            }

            l.TextAlign = ContentAlignment.MiddleLeft;
            if (node.Attributes.GetNamedItem("align") != null)
            {
                // Unlike buildFromControlDummy, this match is case-sensitive, so "Right" leaves
                // the text left-aligned.
                if (node.Attributes["align"].Value.CompareTo("right") == 0)
                {
                    l.TextAlign = ContentAlignment.MiddleRight;
                }
                else if (node.Attributes["align"].Value.CompareTo("center") == 0)
                {
                    l.TextAlign = ContentAlignment.MiddleCenter;
                }
                else
                {
                    l.TextAlign = ContentAlignment.MiddleLeft;
                }
            }

            return l;
        }

        #endregion IControlFactory Members
    }
}

/*
 * Measures and builds checkbox controls through one shared instance. Width comes either from a
 * text string or from the first "textitem" child of an XML node, with text ids resolved through
 * the Language singleton. buildFromControlDummy turns a CHECKBOX ControlDummy into an IPM CheckBox
 * bound to a filter.
 */
using System;

using System.Xml;

using System.Windows.Forms;
using System.Drawing;

using pelvavio.Windows.Forms;
using pelvavio.Windows.Forms.IPM;


using pelvavio.Base;
using pelvavio.Interface;

using Languages;

namespace pelvavio.Controller.Factory
{
    class CheckBoxFactory :IControlFactory
    {
        /// <summary>
        /// Created eagerly; getInstance always returns this same object.
        /// </summary>
        private static CheckBoxFactory _instance = new CheckBoxFactory();
        internal static CheckBoxFactory getInstance()
        {
            return CheckBoxFactory._instance;
        }

        internal System.Drawing.Size getNeededSize(string text)
        {
            // Text starting with "@" is treated as an id and replaced by its translation; the
            // height is fixed at 20.
            if (text.StartsWith("@"))
            {
                text = Language.Instance.getStringForId(text);
            }

            return new Size(pelvavio.Windows.Forms.CheckBox.NeededWidth(text), 20);
        }

        internal int getNeededWidth(System.Xml.XmlNode node)
        {
            int resultWidth = 0;

            if (node.HasChildNodes)
            {
                // Only the first child is checked; if it is not a textitem element, the width
                // stays 0.
                XmlNode cNode = node.FirstChild;
                if (cNode.NodeType == XmlNodeType.Element
                    &&
                    cNode.Name.CompareTo("textitem") == 0
                )
                {
                    Language lang = Language.Instance;
                    String textKey = cNode.Attributes.GetNamedItem("text").Value;
                    String text = lang.getStringForId(textKey);
                    // A translation that itself starts with "@" is looked up once more.
                    if (text.StartsWith("@"))
                    {
                        text = lang.getStringForId(text);
                    }

                    resultWidth = System.Math.Max(resultWidth, pelvavio.Windows.Forms.CheckBox.NeededWidth(text));
                }

            }

            return resultWidth; 
        }

        public Control buildFromControlDummy(Filter filter, ControlDummy dummy)
        {
           
            // Any other control type gives null.
            if (dummy.ControlType != ControlTypes.CHECKBOX)
            {
                return null;
            }

            pelvavio.Windows.Forms.IPM.CheckBox cbox = new pelvavio.Windows.Forms.IPM.CheckBox();
            cbox.Name = dummy.Name;

            cbox.Filter = filter; 

            if (dummy.Attributes.ContainsKey("enabled"))
            {
                // Only "true" in any case, such as "TRUE", enables the box; any other value
                // disables it, and a missing key leaves the default.
                cbox.Enabled = string.Compare((string)dummy.Attributes["enabled"], "true", true) == 0;
            }
            
            if (dummy.Attributes.ContainsKey("text"))
            {
                cbox.Text = Language.Instance.getStringForId((string)dummy.Attributes["text"]);
            }
       
            return cbox;
        }
    }
}

/*
 * Reads a filter's XML layout into the ControlDummy tree that FilterControlBuilder lays out. Child
 * elements are walked recursively, and each element name is mapped to a control kind. Container
 * kinds keep their parsed children, while control kinds gather their items and extra values into
 * the Attributes table. Elements whose names are not mapped are dropped, together with everything
 * inside them.
 */
using System.Collections.Generic;
using System.Xml;
using pelvavio.Base;

namespace pelvavio.Controller.Factory
{
    /// <summary>
    /// Turns an &lt;ipm&gt;&lt;uidescription&gt; layout into ControlDummy trees: rows, cols, tabs
    /// and tab pages keep their children; each control element gets its attributes, its
    /// textitem children as textitemN/nameitemN (the first also as text and name), minvalue and
    /// maxvalue, the tooltip of its &lt;control&gt;, and enabled "true" unless the XML says otherwise.
    /// </summary>
    internal static class LayoutParser
    {
        /// <summary>
        /// Element names are matched case-sensitively. Both "tab" and "tabpage" are listed here,
        /// and the builder tells them apart by ControlType.
        /// </summary>
        private static readonly Dictionary<string, ControlTypes> s_kinds = new Dictionary<string, ControlTypes>
        {
            { "row", ControlTypes.Row }, { "col", ControlTypes.Col }, { "tabpage", ControlTypes.TabPage }, { "tab", ControlTypes.TabControl },
            { "label", ControlTypes.Label }, { "checkbox", ControlTypes.CHECKBOX }, { "combobox", ControlTypes.ComboBox },
            { "textbox", ControlTypes.TextBoxType }, { "button", ControlTypes.Button }, { "listbox", ControlTypes.LISTBOX },
            { "colorpicker", ControlTypes.COLOR_PICKER }, { "eyedropper", ControlTypes.Eyedropper }, { "histogram", ControlTypes.HISTOGRAM },
            { "imagelabel", ControlTypes.IMAGE_LABEL }, { "lch", ControlTypes.LCH_CONTROL }, { "dustoff", ControlTypes.DUSTOFF },
            { "quickfix", ControlTypes.CONTROL_TYPE_QUICKFIX }, { "xythreepoint", ControlTypes.XYTHREE_POINT }, { "slider", ControlTypes.Slider }
        };

        public static List<ControlDummy> Parse(string layout)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(layout);
            // The layout must have an ipm root with a uidescription child, and only that child's
            // elements become the top-level list. Malformed XML makes LoadXml throw.
            return ParseChildren(document.SelectSingleNode("/ipm/uidescription"));
        }

        private static List<ControlDummy> ParseChildren(XmlNode node)
        {
            List<ControlDummy> children = new List<ControlDummy>();
            // Text, whitespace and comment nodes are skipped, so only elements count toward order
            // and position.
            foreach (XmlNode child in node.ChildNodes)
                if (child is XmlElement)
                {
                    ControlDummy dummy = ParseElement((XmlElement)child);
                    if (dummy != null)
                        children.Add(dummy);
                }
            return children;
        }

        private static ControlDummy ParseElement(XmlElement element)
        {
            if (element.Name == "control")
            {
                // A control wrapper adds nothing of its own. Only its first child element is
                // parsed, and the wrapper's tooltip is copied onto the result.
                XmlElement inner = element.SelectSingleNode("*") as XmlElement;
                ControlDummy control = inner == null ? null : ParseElement(inner);
                if (control != null && element.HasAttribute("tooltip"))
                    control.Attributes["tooltip"] = element.GetAttribute("tooltip");
                return control;
            }
            ControlTypes kind;
            // An unknown element returns null, and ParseChildren leaves it out.
            if (!s_kinds.TryGetValue(element.Name, out kind))
                return null;
            ControlDummy dummy = new ControlDummy();
            dummy.ControlType = kind;
            dummy.Node = element;
            // Every XML attribute is copied as a string. Child elements read later by ReadItems
            // can overwrite attributes with the same name.
            foreach (XmlAttribute attribute in element.Attributes)
                dummy.Attributes[attribute.Name] = attribute.Value;
            // Set before ReadItems runs, so an enabled child element can still replace this
            // default.
            if (!dummy.Attributes.ContainsKey("enabled"))
                dummy.Attributes["enabled"] = "true";
            if (kind == ControlTypes.Row || kind == ControlTypes.Col || kind == ControlTypes.TabPage || kind == ControlTypes.TabControl)
                dummy.Children = ParseChildren(element);
            else
                ReadItems(element, dummy);
            // An element without a name attribute takes its first item's name instead. Containers
            // never read items, so they have no nameitem0 to fall back on.
            dummy.Name = element.GetAttribute("name");
            if (dummy.Name == "" && dummy.Attributes.ContainsKey("nameitem0"))
                dummy.Name = (string)dummy.Attributes["nameitem0"];
            // This runs after the name is read, so the tab's own name is kept, and only the items
            // and tooltip move over from the combo box.
            if (kind == ControlTypes.TabControl && dummy.Children.Count > 0 && dummy.Children[0].ControlType == ControlTypes.ComboBox)
            {
                // A tab whose first control is a combo box is switched by it: its items become the tab's.
                ControlDummy combobox = dummy.Children[0];
                dummy.Children.RemoveAt(0);
                dummy.Attributes["tabtype"] = "combobox";
                foreach (string key in new List<string>(ItemKeys(combobox)))
                    dummy.Attributes[key] = combobox.Attributes[key];
            }
            return dummy;
        }

        private static IEnumerable<string> ItemKeys(ControlDummy dummy)
        {
            foreach (string key in dummy.Attributes.Keys)
                if (key.StartsWith("textitem") || key.StartsWith("nameitem") || key == "tooltip")
                    yield return key;
        }

        private static void ReadItems(XmlElement element, ControlDummy dummy)
        {
            int i = 0;
            foreach (XmlNode child in element.ChildNodes)
            {
                XmlElement item = child as XmlElement;
                if (item == null)
                    continue;
                // Numbering counts only textitem elements: three of them become textitem0 to
                // textitem2 and nameitem0 to nameitem2, with comments or other elements in between
                // ignored. Any other child element, such as minvalue, is stored under its own name
                // with its inner text.
                if (item.Name == "textitem")
                {
                    dummy.Attributes["textitem" + i] = item.GetAttribute("text");
                    dummy.Attributes["nameitem" + i] = item.GetAttribute("name");
                    if (i == 0 && !dummy.Attributes.ContainsKey("text"))
                        dummy.Attributes["text"] = item.GetAttribute("text");
                    i++;
                }
                else
                    dummy.Attributes[item.Name] = item.InnerText;
            }
        }
    }
}

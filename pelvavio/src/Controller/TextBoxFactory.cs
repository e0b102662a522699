/*
 * Builds the application's own text box controls, either from a ControlDummy's attribute
 * dictionary or from a "textbox" XML element, through one shared factory instance. Both build
 * methods return null when given anything else. Each picks a double, integer or plain text box
 * from the isNumeric attribute, then applies the name, enabled and read-only state, colours and
 * numeric limits. Integer limits are parsed with en-US number rules, and double limits go through
 * safelyParseDouble. Malformed limits are ignored in the dummy path but throw out of the XML path.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using System.Globalization;

using pelvavio.Base;
using pelvavio.Windows.Forms;
using pelvavio.Interface;

namespace pelvavio.Controller
{
    namespace Factory
    {
        /// <summary>
        /// used to create TextBox instances
        /// </summary>
        class TextBoxFactory : IControlFactory
        {
            /// <summary>
            /// private constructor as this is a singleton
            /// </summary>
            private TextBoxFactory()
            {
            }

            /// <summary>
            /// instance of the TextBoxFactory (singleton)
            /// </summary>
            private static TextBoxFactory _instance = new TextBoxFactory();

            /// <summary>
            /// returns the instance
            /// </summary>
            /// <returns>TextBoxFactory singleton</returns>
            internal static TextBoxFactory getInstance()
            {
                // The single instance is created when the class is initialised, so every caller
                // shares this stateless factory.
                return _instance;
            }

            #region Helper for Control Mapping

            /// <summary>
            /// if the string is not convertable, exception is thrown
            /// </summary>
            private static double safelyParseDouble(String doubleString)
            {
                // Tries the application's generic double parser first and falls back to the
                // current culture, so a value written in either form is accepted. If both fail,
                // the second FormatException reaches the caller.
                try
                {
                    return Languages.Language.StringToDoubleGeneric(doubleString);
                }
                catch (FormatException)
                {
                    // For example, under a German culture "1,5" parses to 1.5 here.
                    return Double.Parse(doubleString, CultureInfo.CurrentCulture.NumberFormat);
                }
            }

            #endregion

            #region IControlFactory Members

            /// <summary>
            /// Returns null for any dummy that is not of TextBoxType, so callers can try several
            /// factories in turn. The filter is handed to whichever concrete box is created.
            /// </summary>
            public Control buildFromControlDummy(Filter filter, ControlDummy dummy)
            {
                if (dummy.ControlType != ControlTypes.TextBoxType)
                {
                    return null;
                }

                pelvavio.Windows.Forms.TextBox instance;

                // Used further down to skip the "text" attribute for numeric boxes.
                bool isNumeric = false;

                if (dummy.Attributes.ContainsKey("isNumeric"))
                {
                    string s = (String)dummy.Attributes["isNumeric"];
                    // A case-insensitive "double" or "true" gives a double box, and any other
                    // value gives an integer box.
                    if (String.Compare(s, "double", true) == 0 || String.Compare(s, "true", true) == 0)
                    {
                        instance = new pelvavio.Windows.Forms.IPM.DoubleTextBox();
                        ((pelvavio.Windows.Forms.IPM.DoubleTextBox)instance).Filter = filter;
                    }
                    else
                    {
                        instance = new pelvavio.Windows.Forms.IPM.IntegerTextBox();
                        ((pelvavio.Windows.Forms.IPM.IntegerTextBox)instance).Filter = filter;
                    }
                    // Numeric boxes are always single-line.
                    instance.Multiline = false;
                    isNumeric = true;
                }
                else
                {
                    instance = new pelvavio.Windows.Forms.IPM.TextBox();
                    ((pelvavio.Windows.Forms.IPM.TextBox)instance).Filter = filter;
                    if (dummy.Attributes.ContainsKey("lines"))
                    {
                        // A non-numeric "lines" value makes Int32.Parse throw out of this method.
                        // A value of 1 or less leaves Multiline at its default.
                        int lines = Int32.Parse((string)dummy.Attributes["lines"]);
                        if (lines > 1)
                        {
                            instance.Multiline = true;
                        }
                    }
                }

                instance.Name = dummy.Name;

                if (dummy.Attributes.ContainsKey("enabled"))
                {
                    // Only "true" in any letter case enables the box. Any other value disables it,
                    // and with no attribute the control stays enabled.
                    instance.Enabled = String.Compare((String)dummy.Attributes["enabled"], "true", true) == 0;
                }

                if (dummy.Attributes.ContainsKey("text") && !isNumeric)
                {
                    // The attribute holds a string id that is resolved through the language table,
                    // not literal text.
                    instance.Text = Languages.Language.Instance.getStringForId((string)dummy.Attributes["text"]);
                }
                
                if (dummy.Attributes.ContainsKey("readonly"))
                {
                    instance.ReadOnly = String.Compare((String)dummy.Attributes["readonly"], "true", true) == 0;
                    // The dark grey text colour is set whenever the attribute is present, even
                    // when its value turns read-only off.
                    instance.ForeColor = Color.FromArgb(75, 75, 75);
                }
                
                // Runs after the read-only block, so a disabled box always ends up read-only with
                // the lighter grey colours, whatever "readonly" said.
                if (!instance.Enabled)
                {
                    instance.ReadOnly = !instance.Enabled;
                    instance.ForeColor = Color.FromArgb(127, 127, 127);
                    instance.BackColor = Color.FromArgb(220, 220, 220);
                }

                // Invariant en-US rules apply only to the integer limits below, so "1e3" gives
                // 1000 and "10.0" gives 10 in any UI culture.
                NumberFormatInfo numInfo = new CultureInfo("en-US", false).NumberFormat;

                // A FormatException here leaves the maximum at the box's default instead of
                // failing the whole build.
                try
                {
                    if (dummy.Attributes.ContainsKey("maximum"))
                    {
                        String value = (string)dummy.Attributes["maximum"];
                        if (instance is DoubleTextBox)
                        {
                            ((pelvavio.Windows.Forms.IPM.DoubleTextBox)instance).Maximum = safelyParseDouble(value);
                        }
                        else if (instance is IntegerTextBox)
                        {
                            ((pelvavio.Windows.Forms.IPM.IntegerTextBox)instance).Maximum = Int32.Parse(value,
                                NumberStyles.Float, numInfo);
                        }
                    }
                }
                catch (FormatException) { }

                // Works like the maximum block, and a malformed minimum is likewise skipped.
                try
                {
                    if (dummy.Attributes.ContainsKey("minimum"))
                    {
                        String value = (string)dummy.Attributes["minimum"];
                        if (instance is DoubleTextBox)
                        {
                            ((pelvavio.Windows.Forms.IPM.DoubleTextBox)instance).Minimum = safelyParseDouble(value);
                        }
                        else if (instance is IntegerTextBox)
                        {
                            ((pelvavio.Windows.Forms.IPM.IntegerTextBox)instance).Minimum = Int32.Parse(value,
                                NumberStyles.Float, numInfo);
                        }
                    }
                }
                catch (FormatException) { }

                // Turning AutoSize off stops WinForms from fixing the height to the font height,
                // so the layout can size the box.
                instance.AutoSize = false;

                return instance;
            }

            /// <summary>
            /// builds a control from a XmlNode
            /// </summary>
            /// <param name="node">the node which defines the control</param>
            public Control buildControl(XmlNode node)
            {
                // The element name must be exactly "textbox", because CompareTo is case-sensitive.
                if (node.NodeType != XmlNodeType.Element || node.Name.CompareTo("textbox") != 0)
                {
                    return null;
                }

                // determine what kind of textbox I should create
                bool isNumeric = false;
                pelvavio.Windows.Forms.TextBox ret;
                if (node.Attributes.GetNamedItem("isNumeric") != null)
                {
                    // this is a numeric textbox either double or int
                    if (String.Compare(node.Attributes.GetNamedItem("isNumeric").Value, "double", true) == 0
                        || String.Compare(node.Attributes.GetNamedItem("isNumeric").Value, "true", true) == 0)
                    {
                        ret = new pelvavio.Windows.Forms.IPM.DoubleTextBox();
                    }
                    else
                    {
                        ret = new pelvavio.Windows.Forms.IPM.IntegerTextBox();
                    }
                    // Numeric boxes are always single-line.
                    ret.Multiline = false;
                    isNumeric = true;
                }
                else
                {
                    ret = new pelvavio.Windows.Forms.IPM.TextBox();
                    if (node.Attributes.GetNamedItem("lines") != null)
                    {
                        // A non-numeric "lines" value throws out of this method. A value of 1 or
                        // less leaves Multiline at its default.
                        int lines = Int32.Parse(node.Attributes.GetNamedItem("lines").Value);
                        if (lines > 1)
                        {
                            ret.Multiline = true;
                        }
                    }
                }

                // Without a "name" attribute the control keeps an empty name.
                if (node.Attributes.GetNamedItem("name") != null)
                {
                    ret.Name = node.Attributes["name"].Value;
                }

                if (node.Attributes.GetNamedItem("enabled") != null)
                {
                    // Comparing against Boolean.TrueString ignoring case accepts exactly the same
                    // values as "true".
                    ret.Enabled = String.Compare(node.Attributes["enabled"].Value, Boolean.TrueString, true) == 0;
                }

                if (node.Attributes.GetNamedItem("readonly") != null)
                {
                    ret.ReadOnly = String.Compare(node.Attributes["readonly"].Value, "true", true) == 0;
                    // As in the dummy path, this colour is applied whenever the attribute exists.
                    ret.ForeColor = Color.FromArgb(75, 75, 75);
                }

                // Only a disabled field is greyed, as in buildFromControlDummy. Its enabled value
                // "false" makes it read-only, over the readonly attribute above.
                if (!ret.Enabled)
                {
                    // The box is only disabled when an "enabled" attribute is present, so this
                    // lookup finds it. For example, enabled="no" greys the box but leaves ReadOnly
                    // false.
                    ret.ReadOnly = String.Compare(node.Attributes["enabled"].Value, "false", true) == 0;
                    ret.ForeColor = Color.FromArgb(127, 127, 127);
                    // Unlike the dummy path, the background comes from the shared colour
                    // collection.
                    ret.BackColor = ColorCollection.InactiveBackGround;
                }

                // Only the exact lower-case values "right" and "center" change alignment. Anything
                // else keeps the default.
                if (node.Attributes.GetNamedItem("align") != null)
                {
                    if (node.Attributes["align"].Value.CompareTo("right") == 0)
                    {
                        ret.TextAlign = HorizontalAlignment.Right;
                    }
                    else if (node.Attributes["align"].Value.CompareTo("center") == 0)
                    {
                        ret.TextAlign = HorizontalAlignment.Center;
                    }
                }

                NumberFormatInfo numInfo = new CultureInfo("en-US", false).NumberFormat;

                // Child elements are handled in document order, so if several textitem elements
                // carry text, the last one wins. Unlike the dummy path, text is applied to numeric
                // boxes too.
                foreach (XmlNode n in node.ChildNodes)
                {
                    if (n.Name.CompareTo("textitem") == 0)
                    {
                        if (n.Attributes.GetNamedItem("text") != null)
                        {
                            ret.Text = Languages.Language.Instance.getStringForId(n.Attributes["text"].Value);
                        }
                    }
                    else if (n.Name.CompareTo("minimum") == 0 && isNumeric)
                    {
                        // Parse errors are not caught in this loop, so a bad limit throws out of
                        // buildControl.
                        if (ret is DoubleTextBox)
                        {
                            ((DoubleTextBox)ret).Minimum = safelyParseDouble(n.InnerText);
                        }
                        else if (ret is IntegerTextBox)
                        {
                            ((IntegerTextBox)ret).Minimum = Int32.Parse(n.InnerText,
                                NumberStyles.Float, numInfo);
                        }
                    }
                    else if (n.Name.CompareTo("maximum") == 0)
                    {
                        // Limits are ignored on a plain text box.
                        if (isNumeric)
                        {
                            if (ret is DoubleTextBox)
                            {
                                ((pelvavio.Windows.Forms.IPM.DoubleTextBox)ret).Maximum = safelyParseDouble(n.InnerText);
                            }
                            else if (ret is IntegerTextBox)
                            {
                                ((pelvavio.Windows.Forms.IPM.IntegerTextBox)ret).Maximum = Int32.Parse(n.InnerText,
                                    NumberStyles.Float, numInfo);
                            }
                        }
                    }
                }

                // AutoSize is left unchanged here, unlike in buildFromControlDummy.
                return ret;
            }

            #endregion
        }
    }
}

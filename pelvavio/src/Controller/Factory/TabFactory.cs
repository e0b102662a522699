/*
 * Builds the tab control for a ControlDummy whose ControlType is TabControl, choosing its form
 * from the optional "tabtype" attribute. Captions and names come from numbered "textitemN" and
 * "nameitemN" attributes, which feed a combo box, a stack of radio buttons or a strip of tab
 * pages; a twirler needs only "title" and "name". The chosen selector is wrapped in an IPM
 * TabControl with the filter attached, except a visible page strip, which becomes an
 * ExtendedTabControl. A result left with an empty name gets a fallback name at the end.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using pelvavio.Base;
using pelvavio.Windows.Forms;

using Filter = pelvavio.Interface.Filter;

namespace pelvavio.Controller.Factory
{
    class TabFactory : IControlFactory
    {
        #region instance

        /// <summary>
        /// One shared instance is created when the type initializes; the factory holds no
        /// per-instance state, since every helper is static.
        /// </summary>
        static TabFactory _instance = new TabFactory();

        internal static TabFactory getInstance()
        {
            return _instance;
        }

        #endregion

        #region parsing

        /// <summary>
        /// Scans indices from 0 upward and stops at the first missing key, so textitem0 and
        /// textitem2 without textitem1 yield one caption. Ampersands are doubled so WinForms shows
        /// them literally instead of as mnemonic markers, but a string already holding "&amp;&amp;"
        /// is left whole, so "A&amp;&amp;B &amp; C" keeps its single "&amp;".
        /// </summary>
        static string[] parseTextAttributes(ControlDummy dummy) {
            int i = 0;
            List<string> l = new List<string>();
            while (dummy.Attributes.ContainsKey(string.Format("textitem{0}", i))) {
                string t = (string)dummy.Attributes[string.Format("textitem{0}", i)];
                if (t.Contains("&") && !t.Contains("&&")) {
                    t = t.Replace("&", "&&");
                }
                l.Add(t);
                i++;
            }

            return l.ToArray();
        }

        /// <summary>
        /// Same index scan as for captions, without ampersand handling; callers read names by
        /// caption position, so each textitemN needs a matching nameitemN.
        /// </summary>
        static string[] parseNameAttributes(ControlDummy dummy) {
            int i = 0;
            List<string> l = new List<string>();
            while (dummy.Attributes.ContainsKey(string.Format("nameitem{0}", i))) {
                l.Add((string)dummy.Attributes[string.Format("nameitem{0}", i)]);
                
                i++;
            }

            return l.ToArray();
        }

        /// <summary>
        /// Both attributes are optional; a missing key leaves the Twirler's default Text or Name.
        /// </summary>
        private static Twirler buildTabTwirler(ControlDummy dummy) {
            Twirler ret = new Twirler();

            if (dummy.Attributes.ContainsKey("title")) {
                ret.Text = (string)dummy.Attributes["title"];
            }
            if (dummy.Attributes.ContainsKey("name")) {
                ret.Name = (string)dummy.Attributes["name"];
            }

            return ret;
        }

        private static pelvavio.Windows.Forms.IPM.RadioButton[] buildTabRadioButtons(Filter filter, ControlDummy dummy)
        {
            string[] captions = parseTextAttributes(dummy);
            string[] names = parseNameAttributes(dummy);

            pelvavio.Windows.Forms.IPM.RadioButton[] ret = new pelvavio.Windows.Forms.IPM.RadioButton[captions.Length];

            for (int i = 0; i < captions.Length; i++ )
            {
                ret[i] = new pelvavio.Windows.Forms.IPM.RadioButton();
                ret[i].Text = Languages.Language.Instance.getStringForId(captions[i]);
                ret[i].Name = names[i];

                ret[i].Size = new System.Drawing.Size(100, 20);
                // Buttons are stacked 20 px apart by index, so the third button (i = 2) sits at y
                // = 40.
                ret[i].Location = new System.Drawing.Point(0, i*ret[i].Size.Height);
                
                ret[i].TabIndex = i;
                // RadioButtonIndex records the button's position, matching the order of the
                // textitem attributes.
                ret[i].RadioButtonIndex = i;

                ret[i].SuppressValueChangeEvents = true;
                ret[i].Filter = filter;
            }

            return ret;
        }

        private static pelvavio.Windows.Forms.IPM.ComboBox buildTabComboBox(Filter filter, ControlDummy dummy) {
            string[] captions = parseTextAttributes(dummy);
            string[] names = parseNameAttributes(dummy);

            pelvavio.Windows.Forms.IPM.ComboBox cbox = new pelvavio.Windows.Forms.IPM.ComboBox();
            cbox.Filter = filter;

            // BeginUpdate and EndUpdate bracket the adds so the list is not redrawn after each
            // item.
            cbox.BeginUpdate();

            for (int i = 0; i < captions.Length; i++) {
                string s = Languages.Language.Instance.getStringForId(captions[i]);
                // The first caption and first name become the box's initial Text and Name; that
                // name is later copied onto the wrapping tab control.
                if (i == 0) {
                    cbox.Text = s;
                    cbox.Name = names[i];
                }
                // Escaping is applied again here to the translated string, which is the text
                // actually displayed.
                if (s.Contains("&") && !s.Contains("&&")) {
                    s = s.Replace("&", "&&");
                }
                // Each item carries its caption index i alongside the text.
                pelvavio.Windows.Forms.MenuItem item = new pelvavio.Windows.Forms.MenuItem(s, i);
                cbox.Items.Add(item);
            }

            cbox.EndUpdate();
            cbox.Size = new System.Drawing.Size(75, 18);
            cbox.SuppressValueChangeEvents = true;

            return cbox;
        }
        #endregion

        #region IControlFactory Members

        public Control buildFromControlDummy(Filter filter, ControlDummy dummy)
        {
            // Any other control type yields null, so callers must check the result.
            if (dummy.ControlType != ControlTypes.TabControl) {
                return null;
            }

            Control ret = null;

            pelvavio.Windows.Forms.ComboBox combobox = null;

            pelvavio.Windows.Forms.RadioButton[] rbuttons = null;
            Twirler twirler = null;

            string[] captions = null;

            // A missing "tabtype" or any value not listed below falls through to the plain caption
            // path.
            if (dummy.Attributes.ContainsKey("tabtype"))
            {
                switch((string)dummy.Attributes["tabtype"])
                {
                    case "combobox":
                        combobox = buildTabComboBox(filter, dummy);
                        if (dummy.Attributes.ContainsKey("tooltip")) {
                            string s = (string)dummy.Attributes["tooltip"];
                            // A tooltip starting with "@" is looked up as a language ID; any other
                            // text is used verbatim.
                            if (s.StartsWith("@")) {
                                combobox.TooltipText = Languages.Language.Instance.getStringForId(s);
                            } else {
                                combobox.TooltipText = s;
                            }
                        }
                        break;
                    case "radiobutton":
                        rbuttons = buildTabRadioButtons(filter, dummy);
                        break;
                    case "twirler":
                        twirler = buildTabTwirler(dummy);
                        break;
                    default:
                        captions = parseTextAttributes(dummy);
                        break;
                }
            }
            else 
            {
                captions = parseTextAttributes(dummy);
            }

            // The switch sets only one of these locals, so at most one branch below runs.
            if (combobox != null)
            {
                ret = new pelvavio.Windows.Forms.IPM.TabControl(combobox);
                ((pelvavio.Windows.Forms.IPM.TabControl)ret).Filter = filter;
                ret.Name = combobox.Name;
            }
            else if (captions != null)
            {
                // The comparison ignores case, so "False" also hides the strip; the hidden control
                // is sized from the number of child dummies, not from the captions.
                if (dummy.Attributes.ContainsKey("visible") && 0 == string.Compare((string)dummy.Attributes["visible"], "false", true))
                {
                    ret = new pelvavio.Windows.Forms.IPM.TabControl(dummy.Children.Count);
                    ((pelvavio.Windows.Forms.IPM.TabControl)ret).Filter = filter;
                }
                else
                {
                    pelvavio.Windows.Forms.IPM.ExtendedTabControl tabControl = new pelvavio.Windows.Forms.IPM.ExtendedTabControl();
                    ret = tabControl;
                    tabControl.Filter = filter;
                    // Unlike the other selectors, value-change events stay enabled here.
                    tabControl.SuppressValueChangeEvents = false;
                    for (int i = 0; i < captions.Length; i++)
                    {
                        TabPage tp = new TabPage(Languages.Language.Instance.getStringForId(captions[i]));
                        tabControl.TabPages.Add(tp);
                    }
                }
            }
            else if (rbuttons != null && rbuttons.Length > 0)
            {
                // Width is the last button's width and height is the first Y plus the last Bottom;
                // three 20-px buttons give 0 + 60, so 100 by 60. With no textitem0 the button
                // array is empty and ret stays null.
                ret = new pelvavio.Windows.Forms.IPM.TabControl(rbuttons,
                    new System.Drawing.Size(rbuttons[rbuttons.Length - 1].Size.Width,
                        rbuttons[0].Location.Y + rbuttons[rbuttons.Length - 1].Bottom)
                );
                ret.Name = rbuttons[0].Name;
                ((pelvavio.Windows.Forms.IPM.TabControl)ret).Filter = filter;
            }
            else if (twirler != null) {
                ret = new pelvavio.Windows.Forms.IPM.TabControl(twirler);
                ret.Name = twirler.Name;
                ((pelvavio.Windows.Forms.IPM.TabControl)ret).Filter = filter;
            }

            // An empty name set by a branch falls back to the dummy's name, and to "tabcontrol"
            // when that is empty too.
            if (ret != null && ret.Name == "")
            {
                if (dummy.Name == "")
                {
                    ret.Name = "tabcontrol";
                }
                else
                {
                    ret.Name = dummy.Name;
                }
            }

            return ret;
        }

        #endregion
    }
}

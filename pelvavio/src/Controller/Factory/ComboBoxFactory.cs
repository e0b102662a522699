/*
 * Turns combo box descriptions into IPM ComboBox controls and estimates their widths. One shared
 * instance is reached through getInstance. buildFromControlDummy reads numbered attributes from a
 * ControlDummy and fills the box through AddTextItem, AddImageItem or AddGroupItem. Items are read
 * at consecutive indices from 0, and reading stops at the first missing index. Bitmaps come from
 * the Filter by name.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using pelvavio.Base;
using pelvavio.Windows.Forms;
using pelvavio.Windows.Forms.IPM;
using pelvavio.Interface;
using pelvavio.Interface.Types;
using Languages;
using MenuItem = pelvavio.Windows.Forms.MenuItem;

namespace pelvavio.Controller.Factory
{
    internal class ComboBoxFactory : IControlFactory
    {
        #region member

        private static ComboBoxFactory _instance =
            new ComboBoxFactory();

        #endregion member

        private ComboBoxFactory()
        { }

        internal static ComboBoxFactory getInstance()
        {
            return _instance;
        }

        /// <summary>
        /// Height is fixed at 18. The width is the ComboBox's measure for a one-entry list holding
        /// the text, which is resolved first when it begins with "@".
        /// </summary>
        static internal Size getNeededSize(string text)
        {
            if (text.StartsWith("@"))
                text = Language.Instance.getStringForId(text);

            return
                new Size(pelvavio.Windows.Forms.ComboBox.NeededWidth(new string[] { text }),
                18);
        }

        /// <summary>
        /// Text items are collected and measured together. However, the first image item whose
        /// bitmap loads ends the scan: its pixel width plus the ComboBox width for an empty string
        /// is returned, and any text items are ignored. An image item that fails to load is
        /// skipped.
        /// </summary>
        static internal int getNeededWidth(XmlNode node, Filter filter)
        {
            ArrayList stringList = new ArrayList();

            if (node.HasChildNodes)
            {
                for (int i = 0; i < node.ChildNodes.Count; i++)
                {
                    XmlNode n = node.ChildNodes.Item(i);
                    if (n.NodeType == XmlNodeType.Element)
                    {
                        if (n.Name.CompareTo("textitem") == 0)
                        {
                            string text = Language.Instance.getStringForId(n.Attributes.GetNamedItem("text").Value);
                            if (text.StartsWith("@"))
                                text = Language.Instance.getStringForId(text);

                            stringList.Add(text);
                        }
                        else if (n.Name.CompareTo("imageitem") == 0)
                        {
                            string name = n.Attributes.GetNamedItem("image").Value;
                            try
                            {
                                IntPtr ptr;
                                filter.getBitmapHandle(name, out ptr);
                                Image bmp = Image.FromHbitmap(ptr);

                                int width = bmp.Width;
                                // The Image is only needed for its width, so it is disposed at
                                // once.
                                bmp.Dispose();
                                return
                                   width + pelvavio.Windows.Forms.ComboBox.NeededWidth(new string[] { "" });
                            }
                            catch
                            {
                                continue;
                            }
                        }
                    }
                }
            }

            return pelvavio.Windows.Forms.ComboBox.NeededWidth((string[])stringList.ToArray(typeof(string)));
        }

        /// <summary>
        /// Returns null for other control types. Only one source of items is used, checked in this
        /// order: text items, then image items (only when no groupname0 exists), then grouped image
        /// items, then an empty dynamic box. A dummy with textitem0, textitem1 and imageitem0 gets
        /// two text items and no image.
        /// </summary>
        public Control buildFromControlDummy(Filter filter, ControlDummy dummy)
        {
            if (dummy.ControlType != Base.ControlTypes.ComboBox)
                return null;

            pelvavio.Windows.Forms.IPM.ComboBox c = new pelvavio.Windows.Forms.IPM.ComboBox();

            string title = (string)dummy.Attributes["title"];

            c.Name = dummy.Name;
            c.Filter = filter;
            c.Enabled = string.Compare((string)dummy.Attributes["enabled"], "true", true) == 0;
            c.BeginUpdate();
            if (dummy.Attributes.ContainsKey("textitem0"))
            {
                for (int i = 0; dummy.Attributes.ContainsKey(
                    string.Format("textitem{0}", i)); i++)
                {
                    AddTextItem(dummy, c, i);
                }
            }
            else if (dummy.Attributes.ContainsKey("imageitem0") &&
                !dummy.Attributes.ContainsKey("groupname0"))
            {
                for (int i = 0; dummy.Attributes.ContainsKey(
                    string.Format("imageitem{0}", i)); i++)
                {
                    AddImageItem(filter, dummy, c, i);
                }
            }
            else if (dummy.Attributes.ContainsKey("groupname0"))
            {
                AddGroupItem(filter, c, dummy);
            }
            else if (dummy.Attributes.ContainsKey("dynamic"))
            {
                // A dynamic box with no listed items starts with selected index 0 and an empty
                // string array as its value.
                IPMParameter[] newParams = new IPMParameter[2];
                newParams[0] = new IPMParameter();
                newParams[0].Name = "selectedIndex";
                newParams[0].Type = IPMParameterType.pINT32;
                newParams[0].Value.aInt = 0;

                newParams[1] = new IPMParameter();
                newParams[1].Name = "value";
                newParams[1].Type = IPMParameterType.pARRAYSTRING;
                newParams[1].Value.aArray = new string[0];

                c.Parameters = newParams;
            }
            c.EndUpdate();
            c.SuppressValueChangeEvents = false;
            // dynamic="false" makes a static box that starts with nothing selected, and only a
            // dynamic box may let its items be deleted.
            bool isStatic = string.Compare((string)dummy.Attributes["dynamic"], "false", true) == 0;
            // This runs after the branches above. So with dynamic="false" and no items, the two
            // parameters just set are dropped in favour of a single SelectedIndex of -1.
            if (isStatic)
            {
                IPMParameter selectedIndexParam = new IPMParameter();
                selectedIndexParam.Name = "SelectedIndex";
                selectedIndexParam.Type = IPMParameterType.pINT32;
                selectedIndexParam.Value.aInt = -1;
                c.Parameter = selectedIndexParam;
                c.Parameters = null;
            }
            // Without a deletableItems attribute, EnableDeleteButton is not called. With one, the
            // button is enabled only for a non-static box whose value is "true" in any case.
            if (dummy.Attributes.ContainsKey("deletableItems"))
                c.EnableDeleteButton(!isStatic && string.Compare((string)dummy.Attributes["deletableItems"], "true", true) == 0);

            if (title != null)
            {
                // The title is passed to the lookup whether or not it begins with "@".
                c.Text = Language.Instance.getStringForId(title);
            }
            return c;
        }

        /// <summary>
        /// Each item keeps its index and a link. The link is textlink{index} if that attribute is
        /// given, and the combo box's own name otherwise.
        /// </summary>
        static void AddTextItem(ControlDummy dummy, Windows.Forms.ComboBox comboBox, int index)
        {
            string text = (string)dummy.Attributes[string.Format("textitem{0}", index)];

            if (text.StartsWith("@"))
                text = Language.Instance.getStringForId(text);

            string link = comboBox.Name;
            if (dummy.Attributes.ContainsKey(string.Format("textlink{0}", index)))
            {
                link = (string)dummy.Attributes[string.Format("textlink{0}", index)];
            }

            // A lone ampersand is doubled, so "A & B" becomes "A && B". Text that already holds
            // "&&" is left unchanged, even if it also has single ampersands.
            if (text.Contains("&") && !text.Contains("&&"))
                text = text.Replace("&", "&&");

            MenuItem item =
                new MenuItem(text, index, link);

            comboBox.Items.Add(item);
        }

        /// <summary>
        /// Builds rows with a group name on the left and a text on the right beside each bitmap.
        /// Every item links to the combo box's name.
        /// </summary>
        static void AddGroupItem(Filter filter, Windows.Forms.IPM.ComboBox comboBox, ControlDummy dummy)
        {
            Language l = Language.Instance;

            int count;

            int leftTextLen = 0;
            int rightTextLen = 0;

            // First pass: keeps the running widest group name and widest text over all entries, so
            // every row shares the same column widths.
            for (count = 0; dummy.Attributes.ContainsKey(
                        string.Format("imageitem{0}", count)); count++)
            {
                leftTextLen = Windows.Forms.ComboBox.GetLargestStringWidth(l.getStringForId((string)dummy.Attributes[string.Format("groupname{0}", count)]), leftTextLen);
                rightTextLen = Windows.Forms.ComboBox.GetLargestStringWidth(l.getStringForId((string)dummy.Attributes[string.Format("text{0}", count)]), rightTextLen);
            }

            count = 0;

            string groupName;
            string currentGroupName = "";
            for (; dummy.Attributes.ContainsKey(
                         string.Format("imageitem{0}", count)); count++)
            {
                string name = (string)dummy.Attributes[string.Format("imageitem{0}", count)];

                MenuItem item;
                try
                {
                    IntPtr handle;
                    filter.getBitmapHandle(name, out handle);
                    Image bmp = Image.FromHbitmap(handle);

                    groupName = Language.Instance.getStringForId((string)dummy.Attributes[string.Format("groupname{0}", count)]);

                    // Only the first row of each group shows its group name; later rows get an
                    // empty left text. A "-" separator goes before each new group except the
                    // first. For groups A, A, B the rows are A, blank, separator, B.
                    if (currentGroupName != groupName)
                    {
                        if (currentGroupName != "")
                        {
                            comboBox.Items.Add(new MenuItem("-", count, comboBox.Name));
                        }
                        currentGroupName = groupName;
                    }
                    else
                    {
                        groupName = "";
                    }

                    MenuItem.GroupMenuItem gmItem = new MenuItem.GroupMenuItem();
                    gmItem.LTextLength = leftTextLen;
                    gmItem.RTextLength = rightTextLen;
                    gmItem.LeftText = groupName;
                    gmItem.RightText = Language.Instance.getStringForId((string)dummy.Attributes[string.Format("text{0}", count)]);

                    item = new MenuItem(bmp, gmItem, count, comboBox.Name);
                }
                catch
                {
                    // If the bitmap cannot be fetched or converted, the row becomes a plain text
                    // item showing the image name.
                    item = new MenuItem(name, count, comboBox.Name);
                }
                comboBox.Items.Add(item);
            }
        }

        /// <summary>
        /// Adds one bitmap item, following the same textlink rule as text items. If the bitmap
        /// fails to load, the image name is shown as text.
        /// </summary>
        static void AddImageItem(Filter filter, ControlDummy dummy, Windows.Forms.ComboBox comboBox, int index)
        {
            string name = (string)dummy.Attributes[string.Format("imageitem{0}", index)];

            MenuItem item;
            string link = comboBox.Name;
            if (dummy.Attributes.ContainsKey(string.Format("textlink{0}", index)))
            {
                link = (string)dummy.Attributes[string.Format("textlink{0}", index)];
            }

            try
            {
                IntPtr handle;
                filter.getBitmapHandle(name, out handle);
                Image bmp = Image.FromHbitmap(handle);

                item = new MenuItem(bmp, index, link);
            }
            catch
            {
                item = new MenuItem(name, index, link);
            }
            comboBox.Items.Add(item);
        }
    }
}

/*
 * Builds an IPM list box from a control dummy for the given filter, returning null for any other
 * control type. By default the list is dynamic, with an int "selectedIndex" parameter and an empty
 * string-array "value" parameter. A "dynamic" attribute of "false" drops these parameters and
 * fills fixed items from numbered "textitem" attributes instead.
 */
namespace pelvavio.Controller.Factory {
    using System;
    
    class ListBoxFactory: IControlFactory {
        internal static ListBoxFactory getInstance()
        {
            return _instance;
        }

        /// <summary>
        /// A single shared instance, created when the type is initialized and returned by
        /// getInstance.
        /// </summary>
        private static ListBoxFactory _instance = new ListBoxFactory();

        #region IControlFactory Member

        public System.Windows.Forms.Control buildFromControlDummy(pelvavio.Interface.Filter filter, pelvavio.Base.ControlDummy dummy)
        {
            if (dummy.ControlType != Base.ControlTypes.LISTBOX)
                return null;

            pelvavio.Windows.Forms.IPM.ListBox newListBox = new pelvavio.Windows.Forms.IPM.ListBox();

            Interface.Types.IPMParameter[] parameters = new Interface.Types.IPMParameter[2];
            parameters[0].Name = "selectedIndex";
            parameters[0].Type = pelvavio.Interface.Types.IPMParameterType.IPMParameterType_INT;
            parameters[0].Value.aInt = 0;
            parameters[1].Name = "value";
            parameters[1].Type = pelvavio.Interface.Types.IPMParameterType.IPMParameterType_STRING_ARRAY;
            parameters[1].Value.aArray = new string[0];
            newListBox.Parameters = parameters;

            newListBox.SuppressValueChangeEvents = false;
            newListBox.Name = dummy.Name;
            // The comparison ignores case, so "TRUE" or "True" also enable the control.
            newListBox.Enabled = (String.Compare((String)dummy.Attributes["enabled"], "true", true) == 0);
            newListBox.Filter = filter;

            // Clearing the parameters here is what marks the list as static for the null checks
            // below.
            if (dummy.Attributes.ContainsKey("dynamic") && String.Compare((String)dummy.Attributes["dynamic"], "false", true) == 0)
                newListBox.Parameters = null;

            if (newListBox.Parameters == null)
            {
                pelvavio.Interface.Types.IPMParameter selectedIndexParam = new Interface.Types.IPMParameter();
                selectedIndexParam.Name = "SelectedIndex";
                selectedIndexParam.Type = pelvavio.Interface.Types.IPMParameterType.IPMParameterType_INT;
                selectedIndexParam.Value.aInt = -1;
                newListBox.Parameter = selectedIndexParam;

                // Items are read from textitem0 upward and the loop stops at the first missing
                // index, so textitem0, textitem1 and textitem3 yield only two items.
                for (int i = 0; dummy.Attributes.ContainsKey(String.Format("textitem{0}", i)); ++i)
                {
                    String item = (String)dummy.Attributes[String.Format("textitem{0}", i)];

                    // Texts beginning with "@" are language ids and are replaced by the localized
                    // string.
                    if (item.StartsWith("@"))
                        item = Languages.Language.Instance.getStringForId(item);

                    newListBox.Items.Add(item);
                }
            }

            if (dummy.Attributes.ContainsKey("deletableItems"))
            {
                // Static lists always get the delete button disabled; dynamic ones enable it only
                // when the attribute is "true", ignoring case.
                if (newListBox.Parameters == null)
                    newListBox.EnableDeleteButton(false);
                else
                    newListBox.EnableDeleteButton(String.Compare((String)dummy.Attributes["deletableItems"], "true", true) == 0);
            }
            return newListBox;
        }

        #endregion
    }
}

namespace pelvavio.Controller.Factory {
    using System;
    
    /// <summary>
    /// Builds a combo box from a stored control description, or returns null when the description
    /// is for another control type.
    /// </summary>
    class ComboBoxFactory: IControlFactory {
        internal static ComboBoxFactory getInstance()
        {
            return _instance;
        }

        private static ComboBoxFactory _instance = new ComboBoxFactory();

        #region IControlFactory Member

        public System.Windows.Forms.Control buildFromControlDummy(pelvavio.Interface.Filter filter, pelvavio.Base.ControlDummy dummy)
        {
            if (dummy.ControlType != Base.ControlTypes.COMBOBOX)
                return null;

            pelvavio.Windows.Forms.IPM.ComboBox newComboBox = new pelvavio.Windows.Forms.IPM.ComboBox();

            // Element values can be set in place because IPMParameter is a struct. Dynamic boxes
            // start with index 0 and an empty value array.
            newComboBox.Parameters = new Interface.Types.IPMParameter[2];
            newComboBox.Parameters[0].Name = "selectedIndex";
            newComboBox.Parameters[0].Type = pelvavio.Interface.Types.IPMParameterType.IPMParameterType_INT;
            newComboBox.Parameters[0].Value.aInt = 0;
            newComboBox.Parameters[1].Name = "value";
            newComboBox.Parameters[1].Type = pelvavio.Interface.Types.IPMParameterType.IPMParameterType_STRING_ARRAY;
            newComboBox.Parameters[1].Value.aArray = new string[0];

            newComboBox.SuppressValueChangeEvents = false;
            newComboBox.Name = dummy.Name;
            // Case-insensitive; a missing or other value leaves the box disabled.
            newComboBox.Enabled = (String.Compare((String)dummy.Attributes["enabled"],"true",true) == 0);
            newComboBox.Filter = filter;

            // Only an explicit "false" (any case) makes the box static; a missing attribute keeps
            // it dynamic.
            if (dummy.Attributes.ContainsKey("dynamic") && String.Compare((String)dummy.Attributes["dynamic"],"false",true) == 0)
                newComboBox.Parameters = null;

            if (newComboBox.Parameters == null)
            {
                pelvavio.Interface.Types.IPMParameter selectedIndexParam = new Interface.Types.IPMParameter();
                selectedIndexParam.Name = "SelectedIndex";
                selectedIndexParam.Type = pelvavio.Interface.Types.IPMParameterType.IPMParameterType_INT;
                // A static box starts with nothing selected.
                selectedIndexParam.Value.aInt = -1;
                newComboBox.Parameter = selectedIndexParam;

                // Items are read from textitem0 upward and stop at the first missing index, so a
                // gap drops every later item.
                for (int i = 0; dummy.Attributes.ContainsKey(String.Format("textitem{0}", i)); ++i)
                {
                    String item = (String)dummy.Attributes[String.Format("textitem{0}", i)];
                    
                    // Text starting with "@" is a language id and is swapped for its translation.
                    if (item.StartsWith("@"))
                        item = Languages.Language.Instance.getStringForId(item);

                    newComboBox.Items.Add(item);
                }
            }

            if (dummy.Attributes.ContainsKey("deletableItems"))
            {
                // Static boxes never allow deleting, whatever deletableItems says.
                if (newComboBox.Parameters == null)
                    newComboBox.EnableDeleteButton(false);
                else
                    newComboBox.EnableDeleteButton(String.Compare((String)dummy.Attributes["deletableItems"], "true", true) == 0);
            }

            return newComboBox;
        }

        #endregion
    }
}

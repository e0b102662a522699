using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace pelvavio.Base
{
    /// <summary>The kinds of element of a layout description.</summary>
    public enum ControlTypes
    {
        Unknown,
        Row,
        Col,
        TabPage,
        TabControl,
        Label,
        CHECKBOX,
        ComboBox,
        TextBoxType,
        Button,
        LISTBOX,
        COLOR_PICKER,
        Eyedropper,
        HISTOGRAM,
        IMAGE_LABEL,
        LCH_CONTROL,
        DUSTOFF,
        CONTROL_TYPE_QUICKFIX,
        XYTHREE_POINT,
        Slider
    }

    /// <summary>
    /// One element of a layout description: its kind, name, attributes (a Hashtable, so a
    /// missing key reads as null), children, and the XML it came from for measuring.
    /// </summary>
    public class ControlDummy
    {
        public string Name = "";
        public ControlTypes ControlType;
        public Hashtable Attributes = new Hashtable();
        public List<ControlDummy> Children = new List<ControlDummy>();
        public XmlNode Node;
    }
}

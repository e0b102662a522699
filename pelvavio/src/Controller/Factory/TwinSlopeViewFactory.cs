/*
 * Creates a TwinSlopeView for control descriptions of type XYTHREE_POINT, and returns null for any
 * other type. The view is bound to the filter and named after the dummy. Its parameter list is
 * fixed in code rather than read from the dummy's attributes.
 */
using pelvavio.Interface;
using pelvavio.Base;
using System.Windows.Forms;
using pelvavio.Windows.Forms.IPM;
using pelvavio.Windows.Forms;

namespace pelvavio.Controller.Factory
{
    internal class TwinSlopeViewFactory : IControlFactory
    {
        private static TwinSlopeViewFactory _instance = new TwinSlopeViewFactory();
        private TwinSlopeViewFactory() { }
        internal static TwinSlopeViewFactory getInstance()
        {
            return _instance;
        }
        public Control buildFromControlDummy(Filter filter, ControlDummy dummy)
        {
            if (dummy.ControlType != ControlTypes.XYTHREE_POINT)
            {
                return null;
            }

            TwinSlopeView pt = new TwinSlopeView();
            pt.Filter = filter;
            pt.Name = dummy.Name;
            // The view is enabled only when the "enabled" attribute equals "true", ignoring case.
            pt.Enabled = (string.Compare((string)dummy.Attributes["enabled"], "true", true) == 0);
            // The view always receives two vector parameters, "red" first and then "blue".
            pt.Parameters = new[] 
            { 
                    new pelvavio.Interface.Types.IPMParameter 
                    { 
                        Name = "red", Type=pelvavio.Interface.Types.IPMParameterType.VECTOR 
                    },
                    new pelvavio.Interface.Types.IPMParameter 
                    { 
                        Name = "blue", Type=pelvavio.Interface.Types.IPMParameterType.VECTOR 
                    }
            };

            return pt;
        }
    }
}

using System.Windows.Forms;
using pelvavio.Base;
using pelvavio.Interface;

namespace pelvavio.Controller.Factory
{
    /// <summary>Builds the control of a layout element, or null for a kind it does not build.</summary>
    internal interface IControlFactory
    {
        Control buildFromControlDummy(Filter filter, ControlDummy dummy);
    }
}

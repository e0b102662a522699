/*
 * Builds the DustOff control for a control dummy through one shared factory instance. It creates a
 * DustOff controller named after the dummy, takes its main control and gives that control the
 * filter.
 */
using System.Windows.Forms;
using pelvavio.Base;
using pelvavio.Interface;
using pelvavio.Controller.DustOff;

namespace pelvavio.Controller.Factory
{
  class DustOffFactory : IControlFactory
  {
    private static DustOffFactory _instance = new DustOffFactory();

    // no public access
    private DustOffFactory()
    {
    }


    internal static DustOffFactory getInstance()
    {
      return _instance;
    }

    #region IControlFactory Members

    public Control buildFromControlDummy(Filter filter, ControlDummy dummy)
    {
      // Dummies of any other control type yield null instead of a control.
      if (dummy.ControlType != ControlTypes.DUSTOFF)
        return null;

      pelvavio.Controller.DustOff.Controller ctrl;

      ctrl      = new pelvavio.Controller.DustOff.Controller();
      ctrl.Name = dummy.Name; 

      pelvavio.Controller.DustOff.MainControl control;

      // The controller itself is not returned; the filter goes on the control it hands back.
      control = ctrl.GetControl();
      control.Filter = filter;
      return control;
    }
    #endregion
  }
}

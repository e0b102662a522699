/*
 * Builds a histogram control from a control dummy through one shared factory instance, reading its
 * settings from the dummy's attributes. The histogram receives the filter and the dummy's name, is
 * enabled from the enabled attribute and starts with the advanced channel view. An optional
 * background color and an optional view attribute may then override those defaults.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using pelvavio.Base;
using pelvavio.Interface;
using pelvavio.Windows.Forms;
using System.Drawing;

namespace pelvavio.Controller.Factory
{
  class HistogramFactory : IControlFactory
  {
    private static HistogramFactory _instance = new HistogramFactory();

    // no public access
    private HistogramFactory()
    {
    }

    internal static HistogramFactory getInstance()
    {
      return _instance;
    }

    #region IControlFactory Members

    public Control buildFromControlDummy(Filter filter, ControlDummy dummy)
    {
      if (dummy.ControlType != ControlTypes.HISTOGRAM)
        return null;

      pelvavio.Windows.Forms.IPM.Histogram histo;

      histo         = new pelvavio.Windows.Forms.IPM.Histogram();
      histo.Filter  = filter;
      histo.Name    = dummy.Name;
      // Any value other than true, in any letter case, leaves the histogram disabled.
      histo.Enabled = String.Compare((string)dummy.Attributes["enabled"],"true",true)==0; 

      histo.setVisibleColorChannel(ColorChannels.Advanced);

      if (dummy.Attributes.ContainsKey("backgroundColor"))
      {
        // The hex RGB text gets an ff alpha prefix, so 336699 becomes ff336699, a fully opaque
        // color. Text that fails to parse is silently ignored.
        string bgrColorText = "ff" + (string)dummy.Attributes["backgroundColor"];
        try
        {
          histo.setHistogramBackColor(Color.FromArgb(int.Parse(bgrColorText, System.Globalization.NumberStyles.HexNumber)));

        }
        catch
        {
        }
      }

      if (dummy.Attributes.ContainsKey("view"))
        SetVisibleChannels(histo,(string)dummy.Attributes["view"]);

      return histo;
    }

    private static void SetVisibleChannels(pelvavio.Windows.Forms.Histogram histogram, string view)
    {
      // View names that match none of these leave the advanced view set earlier in place.
      if (string.Compare(view, "ceAdvanced", true) == 0)
        histogram.setVisibleColorChannel(ColorChannels.CeAdvanced);
      else if (string.Compare(view, "rgb", true) == 0)
        histogram.setVisibleColorChannel(ColorChannels.RGB);
      else if (string.Compare(view, "red", true) == 0)
        histogram.setVisibleColorChannel(ColorChannels.Red);
      else if (string.Compare(view, "blue", true) == 0)
        histogram.setVisibleColorChannel(ColorChannels.Blue);
      else if (string.Compare(view, "green", true) == 0)
        histogram.setVisibleColorChannel(ColorChannels.Green);
    }
    #endregion
  }
}

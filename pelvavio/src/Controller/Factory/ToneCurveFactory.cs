/*
 * Builds a quick-fix control for a filter from a ControlDummy through one shared factory instance.
 * Dummies of any other control type get null; otherwise optional string attributes configure the
 * QuickFix before its inner control is returned.
 */
using System.Windows.Forms;
using pelvavio.Base;
using pelvavio.Interface;
using pelvavio.Windows.IPMControls;

namespace pelvavio.Controller.Factory
{
	internal class ToneCurveFactory : IControlFactory
	{
		private static readonly ToneCurveFactory _instance = new ToneCurveFactory();

		private ToneCurveFactory()
		{
		}

		internal static ToneCurveFactory getInstance()
		{
			return _instance;
		}

		// IControlFactory interface
		public Control buildFromControlDummy( Filter filter, ControlDummy dummy )
		{
			if ( dummy.ControlType != ControlTypes.CONTROL_TYPE_QUICKFIX )
				return null;

			bool lMultipleModeEnabled = false;
			if ( dummy.Attributes.ContainsKey( "colorefexmode" ) &&
				(string)dummy.Attributes[ "colorefexmode" ] == "true" )
			lMultipleModeEnabled = true;

			QuickFix quickFix = new QuickFix( filter, lMultipleModeEnabled );
			
			quickFix.Name = dummy.Name;

			if ( dummy.Attributes.ContainsKey ( "histogram" ) )
				quickFix.ShowHistogram = (string)dummy.Attributes["histogram"] == "true";
			
			// Only the exact lowercase string "true" turns a flag on. A channelCount that doesn't
			// parse as an int leaves the QuickFix default in place.
			if ( dummy.Attributes.ContainsKey ( "channelCount" ) &&
				int.TryParse( (string) dummy.Attributes["channelCount"], out int lChannelCount ) )
				quickFix.ChannelCount = lChannelCount;

			quickFix.QuickFixCtrl.Name = dummy.Name;

			return quickFix.QuickFixCtrl;
		}

	} //class
	
} // namespace

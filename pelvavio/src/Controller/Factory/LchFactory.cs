/*
 * Builds a control for an LCH filter from a control dummy, naming it after the dummy and setting
 * its pipette mode from an optional "eyedropperMode" attribute. Dummies of any other type produce
 * null, and one shared factory is handed out through getInstance.
 */
using System;
using System.Windows.Forms;
using pelvavio.Base;
using pelvavio.Controller.LchEditor;
using pelvavio.Interface;

namespace pelvavio.Controller.Factory
{
	internal class LchFactory : IControlFactory
	{
		protected LchFactory()
		{
		}

		internal static LchFactory getInstance()
		{
			return LchFactory._instance;
		}

		public Control buildFromControlDummy(Filter filter, ControlDummy dummy)
		{
			Control result;
			if (dummy.ControlType != ControlTypes.LCH_CONTROL)
			{
				result = null;
			}
			else
			{
				LCHController controller = new LCHController(filter);
				controller.Name = dummy.Name;
				if (dummy.Attributes.ContainsKey("eyedropperMode"))
				{
					// The attribute must hold a string or the cast throws; lowering it makes
					// "Coordinates" and "coordinates" match alike.
					string eyedropperMode = ((string)dummy.Attributes["eyedropperMode"]).ToLower();
					if (eyedropperMode != "color")
					{
						if (eyedropperMode != "coordinates")
						{
							if (eyedropperMode == "viewcoordinates")
							{
								controller.Mode = pelvavio.Controller.Pipette.Mode.ViewCoordinates;
							}
							else
							{
								// Any unrecognized value falls back to Color; without the
								// attribute, Mode keeps whatever the controller set.
								controller.Mode = pelvavio.Controller.Pipette.Mode.Color;
							}
						}
						else
						{
							controller.Mode = pelvavio.Controller.Pipette.Mode.Coordinates;
						}
					}
					else
					{
						controller.Mode = pelvavio.Controller.Pipette.Mode.Color;
					}
				}
				result = controller.GetControl();
			}
			return result;
		}

		private static LchFactory _instance = new LchFactory();
	}
}

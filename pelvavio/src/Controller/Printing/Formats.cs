/*
 * Builds a new list of print formats, each pairing a string key, a SizeF and a sequential id, and
 * picks one of two sets from a stored integer preference. The list is rebuilt on every call, so a
 * caller can change it without affecting later calls.
 */
using System.Drawing;
using System.Collections.Generic;
namespace pelvavio.Controller.Printing
{
	internal struct Formats
	{
		internal static List<PrintFormat> AvailableFormats()
		{
			List<PrintFormat> formats = new List<PrintFormat>();
			int id = 0;
			// The preference is read under this key, and the second argument is 0 when the current
			// language is imperial, else 1. Only 0 selects the first set; any other value, such as
			// 2, takes the else branch.
			int units = Stickinator.getInstance().GetInteger("Preferences.General.DefaultUnits", Languages.Language.Instance.IsImperial ? 0 : 1);
			if (units == 0)
			{
				// Ids follow insertion order from 0, and the last Add uses id without
				// incrementing, so this set gets ids 0 to 6.
				formats.Add(new PrintFormat("@Application.Printing.Format_1_15_imperial", new SizeF(1.5f, 1f), id++));
				formats.Add(new PrintFormat("@Application.Printing.Format_15_2_imperial", new SizeF(2f, 1.5f), id++));
				formats.Add(new PrintFormat("@Application.Printing.Format_4_6_imperial", new SizeF(6f, 4f), id++));
				formats.Add(new PrintFormat("@Application.Printing.Format_5_7_imperial", new SizeF(7f, 5f), id++));
				formats.Add(new PrintFormat("@Application.Printing.Format_Zipdisc_imperial", new SizeF(3.8f, 3.8f), id++));
				formats.Add(new PrintFormat("@Application.Printing.Format_CD_imperial", new SizeF(4.7f, 4.7f), id++));
				formats.Add(new PrintFormat("@Application.Printing.Format_8_10_imperial", new SizeF(10f, 8f), id));
			}
			else
			{
				// This set holds ten formats with ids 0 to 9, and every SizeF gives the larger
				// value first.
				formats.Add(new PrintFormat("@Application.Printing.Format_1_15_metric", new SizeF(1.5f, 1f), id++));
				formats.Add(new PrintFormat("@Application.Printing.Format_15_2_metric", new SizeF(2f, 1.5f), id++));
				formats.Add(new PrintFormat("@Application.Printing.Format_4_6_metric", new SizeF(6f, 4f), id++));
				formats.Add(new PrintFormat("@Application.Printing.Format_5_7_metric", new SizeF(7f, 5f), id++));
				formats.Add(new PrintFormat("@Application.Printing.Format_Zipdisc_metric", new SizeF(3.8f, 3.8f), id++));
				formats.Add(new PrintFormat("@Application.Printing.Format_CD_metric", new SizeF(4.7f, 4.7f), id++));
				formats.Add(new PrintFormat("@Application.Printing.A6_metric", new SizeF(5.8267717f, 4.133858f), id++));
				formats.Add(new PrintFormat("@Application.Printing.A5_metric", new SizeF(8.267716f, 5.8267717f), id++));
				formats.Add(new PrintFormat("@Application.Printing.A4_metric", new SizeF(11.688976f, 8.267716f), id++));
				formats.Add(new PrintFormat("@Application.Printing.Format_200_300_metric", new SizeF(11.811024f, 7.874016f), id));
			}
			return formats;
		}
	}
}

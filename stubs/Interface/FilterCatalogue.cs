// Stand-in for the image engine's filter catalogue: the filters of the Adjust menu with their
// panels as IPM layout descriptions. Together the layouts use every control kind.
using System;
using System.Linq;

namespace pelvavio.Interface
{
	internal static class FilterCatalogue
	{
		private static readonly string[][] s_filters =
		{
			new[] { "Brightness", "filter",
				"<row><control><label><textitem name=\"title\" text=\"@Application.Filter.Brightness\"/></label></control></row>" +
				"<row><control><slider><textitem name=\"brightness\" text=\"@Application.Filter.Brightness\"/><minvalue>-100</minvalue><maxvalue>100</maxvalue></slider></control></row>" +
				"<row><control><checkbox><textitem name=\"protectShadows\" text=\"@Application.Filter.ProtectShadows\"/></checkbox></control></row>" },
			new[] { "Levels & Curves", "filter",
				"<row><control tooltip=\"@Application.Filter.Channel\"><combobox><textitem name=\"channel\" text=\"@Application.OpacityMixer.RGB\"/><textitem name=\"channel\" text=\"@Application.OpacityMixer.R\"/></combobox></control></row>" +
				"<row><control><histogram histogram=\"luminance\"><textitem name=\"histogram\" text=\"\"/></histogram></control></row>" +
				"<row><control><xythreepoint><textitem name=\"curve\" text=\"\"/></xythreepoint></control></row>" +
				"<row><col><control><eyedropper mode=\"black\"><textitem name=\"blackDropper\" text=\"@Application.Filter.BlackPoint\"/></eyedropper></control></col>" +
				"<col><control><textbox isNumeric=\"true\"><textitem name=\"gamma\" text=\"@Application.Filter.Gamma\"/></textbox></control></col></row>" },
			new[] { "LCH", "filter",
				"<row><control><lch><textitem name=\"lch\" text=\"\"/></lch></control></row>" },
			new[] { "Color Balance", "filter",
				"<row><control><colorpicker><textitem name=\"color\" text=\"@Application.Filter.Color\"/></colorpicker></control></row>" +
				"<row><col><control><textbox><textitem name=\"red\" text=\"@Application.OpacityMixer.R\"/></textbox></control></col>" +
				"<col><control><button><textitem name=\"reset\" text=\"@Application.Filter.Reset\"/></button></control></col></row>" },
			new[] { "Dust Off", "filter",
				"<tab name=\"mode\"><control><combobox><textitem name=\"mode\" text=\"@Application.Filter.Automatic\"/><textitem name=\"mode\" text=\"@Application.Filter.Manual\"/></combobox></control>" +
				"<tabpage><row><control><dustoff><textitem name=\"dustImage\" text=\"\"/></dustoff></control></row>" +
				"<row><control><imagelabel><textitem name=\"preview\" text=\"\"/></imagelabel></control></row></tabpage>" +
				"<tabpage><row><control><listbox><textitem name=\"spots\" text=\"\"/></listbox></control></row>" +
				"<row><control><quickfix><textitem name=\"quickfix\" text=\"@Application.Filter.QuickFix\"/></quickfix></control></row></tabpage></tab>" },
			// Control points, placed on the photo by the tools rather than chosen from the menu;
			// "x" and "y" hold where they stand.
			new[] { "Black Point", "blackpoint", PointLayout("") },
			new[] { "White Point", "whitepoint", PointLayout("") },
			new[] { "Neutral Point", "neutralpoint", PointLayout("") },
			new[] { "Color Point", "colorpoint", PointLayout(Slider("brightness", "@Application.Filter.Brightness", -100, 100) + Slider("saturation", "@Application.QuickFix.saturation", -100, 100)) },
			new[] { "Red-Eye Point", "redeye", PointLayout("") },
			new[] { "Selection Point", "selection", PointLayout(Slider("opacity", "@Application.OpacityMixer.Opacity", 0, 100)) },
		};

		private static string Slider(string name, string text, int min, int max)
		{
			return "<row><control><slider><textitem name=\"" + name + "\" text=\"" + text + "\"/><minvalue>" + min + "</minvalue><maxvalue>" + max + "</maxvalue></slider></control></row>";
		}

		private static string PointLayout(string more)
		{
			return Slider("size", "@Application.ControlPoint.Size", 1, 100) + more;
		}

		/// <summary>The adjustment filters, for the Adjust menu.</summary>
		internal static string[] Names
		{
			get { return s_filters.Where(f => f[1] == "filter").Select(f => f[0]).ToArray(); }
		}

		/// <summary>The name of the control point of that kind.</summary>
		internal static string NameOfKind(string kind)
		{
			return s_filters.First(f => f[1] == kind)[0];
		}

		internal static Filter Create(string name)
		{
			string[] entry = s_filters.FirstOrDefault(f => f[0] == name);
			if (entry == null)
				throw new EngineException("No filter named " + name);
			Filter filter = new Filter(entry[0], entry[1], "<ipm>\n<uidescription>\n" + entry[2] + "\n</uidescription>\n</ipm>\n");
			if (entry[1] != "filter")
			{
				// A control point starts at half its largest size.
				Types.IPMParameter size = new Types.IPMParameter();
				size.Name = "size";
				size.Value.aInt = 50;
				filter.setParameter(size);
			}
			return filter;
		}
	}
}

/*
 * Produces a fixed XML layout for an opacity mixer panel: one tab holding a channel-mode combobox,
 * a Channels label and three tabpages. Each tabpage starts with a row that pairs a blending-mode
 * label with a six-item blending-mode combobox. Percentage sliders follow: one for overall
 * opacity, three for R, G and B, or two for luminance and chrominance. The text is rebuilt from
 * literals on every read of OpacityMixerXML, and it takes no input and reads no state.
 */
namespace pelvavio.Controller.xml
{
	/// <summary>
	/// Static-only holder; the private constructor blocks instantiation.
	/// </summary>
	internal class OpacityMixer
	{
		private OpacityMixer()
		{
		}

		/// <summary>
		/// Each call allocates a new StringBuilder and returns a new string with the same content,
		/// one element per line, every line ending in \n and indented with tabs by nesting depth.
		/// </summary>
		internal static string OpacityMixerXML
		{
			get
			{
				System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
				// The root element is ipm with a single uidescription child, which holds the
				// single tab.
				stringBuilder.Append("<ipm>\n");
				stringBuilder.Append("	<uidescription>\n");
				// The tab and all three combobox items share the name pelvavio.ChannelMode, and
				// the items differ only in their text attribute.
				stringBuilder.Append("		<tab name=\"pelvavio.ChannelMode\">\n");
				stringBuilder.Append("			<control tooltip=\"@Application.Tooltip.Tools.OpacityMixer.Channel\">\n");
				stringBuilder.Append("				<combobox>\n");
				// The three items appear in the same order as the three tabpages below: All, then
				// RGB, then luminance/chrominance.
				stringBuilder.Append("					<textitem name=\"pelvavio.ChannelMode\" text=\"@Application.OpacityMixer.All\"/>\n");
				stringBuilder.Append("					<textitem name=\"pelvavio.ChannelMode\" text=\"@Application.OpacityMixer.RGB\"/>\n");
				stringBuilder.Append("					<textitem name=\"pelvavio.ChannelMode\" text=\"@Application.OpacityMixer.LuminaceChrominance\"/>\n");
				stringBuilder.Append("				</combobox>\n");
				stringBuilder.Append("			</control>\n");
				// This control has no tooltip and holds only a label whose textitem is named
				// Channels.
				stringBuilder.Append("			<control>\n");
				stringBuilder.Append("				<label>\n");
				stringBuilder.Append("					<textitem name=\"Channels\" text=\"@Application.OpacityMixer.Channels\"></textitem>\n");
				stringBuilder.Append("				</label>\n");
				stringBuilder.Append("			</control>\n");
				// First tabpage: one blending-mode row plus a single overall opacity slider.
				stringBuilder.Append("			<tabpage>\n");
				stringBuilder.Append("				<row>\n");
				stringBuilder.Append("					<col>\n");
				stringBuilder.Append("						<control>\n");
				stringBuilder.Append("							<label>\n");
				// The label and the combobox sit in two col elements within one row, so they lie
				// side by side. The same pair is repeated verbatim in every tabpage, so a change
				// to the blending-mode list must be made in all three copies to keep them
				// consistent.
				stringBuilder.Append("								<textitem name=\"labelBlendingMode\" text=\"@Application.OpacityMixer.BlendingMode\"/>\n");
				stringBuilder.Append("							</label>\n");
				stringBuilder.Append("						</control>\n");
				stringBuilder.Append("					</col>\n");
				stringBuilder.Append("					<col>\n");
				stringBuilder.Append("						<control>\n");
				stringBuilder.Append("							<combobox>\n");
				// Six blending modes in a fixed order: Normal, Lighten, Screen, Overlay, Multiply,
				// Darken. All items share the name pelvavio.BlendingMode and differ only in their
				// text.
				stringBuilder.Append("								<textitem name=\"pelvavio.BlendingMode\" text=\"@Application.OpacityMixer.Normal\"/>\n");
				stringBuilder.Append("								<textitem name=\"pelvavio.BlendingMode\" text=\"@Application.OpacityMixer.Lighten\"/>\n");
				stringBuilder.Append("								<textitem name=\"pelvavio.BlendingMode\" text=\"@Application.OpacityMixer.Screen\"/>\n");
				stringBuilder.Append("								<textitem name=\"pelvavio.BlendingMode\" text=\"@Application.OpacityMixer.Overlay\"/>\n");
				stringBuilder.Append("								<textitem name=\"pelvavio.BlendingMode\" text=\"@Application.OpacityMixer.Multiply\"/>\n");
				stringBuilder.Append("								<textitem name=\"pelvavio.BlendingMode\" text=\"@Application.OpacityMixer.Darken\"/>\n");
				stringBuilder.Append("							</combobox>\n");
				stringBuilder.Append("						</control>\n");
				stringBuilder.Append("					</col>\n");
				stringBuilder.Append("				</row>\n");
				stringBuilder.Append("				<row>\n");
				stringBuilder.Append("					<control>\n");
				// Slider rows have no col wrapper; every slider in this layout has unit % with
				// minvalue 0 and maxvalue 100.
				stringBuilder.Append("						<slider unit=\"%\">\n");
				stringBuilder.Append("							<textitem name=\"pelvavio.Opacity1\" text=\"@Application.OpacityMixer.Opacity\"/>\n");
				stringBuilder.Append("							<minvalue>0</minvalue>\n");
				stringBuilder.Append("							<maxvalue>100</maxvalue>\n");
				stringBuilder.Append("						</slider>\n");
				stringBuilder.Append("					</control>\n");
				stringBuilder.Append("				</row>\n");
				stringBuilder.Append("			</tabpage>\n");
				// Second tabpage: blending mode plus separate R, G and B sliders, named Opacity1,
				// Opacity2 and Opacity3 in that order.
				stringBuilder.Append("			<tabpage>\n");
				stringBuilder.Append("				<row>\n");
				stringBuilder.Append("					<col>\n");
				stringBuilder.Append("						<control>\n");
				stringBuilder.Append("							<label>\n");
				stringBuilder.Append("								<textitem name=\"labelBlendingMode\" text=\"@Application.OpacityMixer.BlendingMode\"/>\n");
				stringBuilder.Append("							</label>\n");
				stringBuilder.Append("						</control>\n");
				stringBuilder.Append("					</col>\n");
				stringBuilder.Append("					<col>\n");
				stringBuilder.Append("						<control>\n");
				stringBuilder.Append("							<combobox>\n");
				stringBuilder.Append("								<textitem name=\"pelvavio.BlendingMode\" text=\"@Application.OpacityMixer.Normal\"/>\n");
				stringBuilder.Append("								<textitem name=\"pelvavio.BlendingMode\" text=\"@Application.OpacityMixer.Lighten\"/>\n");
				stringBuilder.Append("								<textitem name=\"pelvavio.BlendingMode\" text=\"@Application.OpacityMixer.Screen\"/>\n");
				stringBuilder.Append("								<textitem name=\"pelvavio.BlendingMode\" text=\"@Application.OpacityMixer.Overlay\"/>\n");
				stringBuilder.Append("								<textitem name=\"pelvavio.BlendingMode\" text=\"@Application.OpacityMixer.Multiply\"/>\n");
				stringBuilder.Append("								<textitem name=\"pelvavio.BlendingMode\" text=\"@Application.OpacityMixer.Darken\"/>\n");
				stringBuilder.Append("							</combobox>\n");
				stringBuilder.Append("						</control>\n");
				stringBuilder.Append("					</col>\n");
				stringBuilder.Append("				</row>\n");
				stringBuilder.Append("				<row>\n");
				stringBuilder.Append("					<control>\n");
				stringBuilder.Append("						<slider unit=\"%\">\n");
				// Slider names restart at pelvavio.Opacity1 in each tabpage, so the overall, R and
				// luminance sliders all share that name and only their text keys tell them apart.
				stringBuilder.Append("							<textitem name=\"pelvavio.Opacity1\" text=\"@Application.OpacityMixer.R\"/>\n");
				stringBuilder.Append("							<minvalue>0</minvalue>\n");
				stringBuilder.Append("							<maxvalue>100</maxvalue>\n");
				stringBuilder.Append("						</slider>\n");
				stringBuilder.Append("					</control>\n");
				stringBuilder.Append("				</row>\n");
				stringBuilder.Append("				<row>\n");
				stringBuilder.Append("					<control>\n");
				stringBuilder.Append("						<slider unit=\"%\">\n");
				stringBuilder.Append("							<textitem name=\"pelvavio.Opacity2\" text=\"@Application.OpacityMixer.G\"/>\n");
				stringBuilder.Append("							<minvalue>0</minvalue>\n");
				stringBuilder.Append("							<maxvalue>100</maxvalue>\n");
				stringBuilder.Append("						</slider>\n");
				stringBuilder.Append("					</control>\n");
				stringBuilder.Append("				</row>\n");
				stringBuilder.Append("				<row>\n");
				stringBuilder.Append("					<control>\n");
				stringBuilder.Append("						<slider unit=\"%\">\n");
				stringBuilder.Append("							<textitem name=\"pelvavio.Opacity3\" text=\"@Application.OpacityMixer.B\"/>\n");
				stringBuilder.Append("							<minvalue>0</minvalue>\n");
				stringBuilder.Append("							<maxvalue>100</maxvalue>\n");
				stringBuilder.Append("						</slider>\n");
				stringBuilder.Append("					</control>\n");
				stringBuilder.Append("				</row>\n");
				stringBuilder.Append("			</tabpage>\n");
				// Third tabpage: blending mode plus luminance and chrominance sliders, named
				// Opacity1 and Opacity2; this page has no Opacity3.
				stringBuilder.Append("			<tabpage>\n");
				stringBuilder.Append("				<row>\n");
				stringBuilder.Append("					<col>\n");
				stringBuilder.Append("						<control>\n");
				stringBuilder.Append("							<label>\n");
				stringBuilder.Append("								<textitem name=\"labelBlendingMode\" text=\"@Application.OpacityMixer.BlendingMode\"/>\n");
				stringBuilder.Append("							</label>\n");
				stringBuilder.Append("						</control>\n");
				stringBuilder.Append("					</col>\n");
				stringBuilder.Append("					<col>\n");
				stringBuilder.Append("						<control>\n");
				stringBuilder.Append("							<combobox>\n");
				stringBuilder.Append("								<textitem name=\"pelvavio.BlendingMode\" text=\"@Application.OpacityMixer.Normal\"/>\n");
				stringBuilder.Append("								<textitem name=\"pelvavio.BlendingMode\" text=\"@Application.OpacityMixer.Lighten\"/>\n");
				stringBuilder.Append("								<textitem name=\"pelvavio.BlendingMode\" text=\"@Application.OpacityMixer.Screen\"/>\n");
				stringBuilder.Append("								<textitem name=\"pelvavio.BlendingMode\" text=\"@Application.OpacityMixer.Overlay\"/>\n");
				stringBuilder.Append("								<textitem name=\"pelvavio.BlendingMode\" text=\"@Application.OpacityMixer.Multiply\"/>\n");
				stringBuilder.Append("								<textitem name=\"pelvavio.BlendingMode\" text=\"@Application.OpacityMixer.Darken\"/>\n");
				stringBuilder.Append("							</combobox>\n");
				stringBuilder.Append("						</control>\n");
				stringBuilder.Append("					</col>\n");
				stringBuilder.Append("				</row>\n");
				stringBuilder.Append("				<row>\n");
				stringBuilder.Append("					<control>\n");
				stringBuilder.Append("						<slider unit=\"%\">\n");
				stringBuilder.Append("							<textitem name=\"pelvavio.Opacity1\" text=\"@Application.OpacityMixer.Luminance\"/>\n");
				stringBuilder.Append("							<minvalue>0</minvalue>\n");
				stringBuilder.Append("							<maxvalue>100</maxvalue>\n");
				stringBuilder.Append("						</slider>\n");
				stringBuilder.Append("					</control>\n");
				stringBuilder.Append("				</row>\n");
				stringBuilder.Append("				<row>\n");
				stringBuilder.Append("					<control>\n");
				stringBuilder.Append("						<slider unit=\"%\">\n");
				stringBuilder.Append("							<textitem name=\"pelvavio.Opacity2\" text=\"@Application.OpacityMixer.Chrominance\"/>\n");
				stringBuilder.Append("							<minvalue>0</minvalue>\n");
				stringBuilder.Append("							<maxvalue>100</maxvalue>\n");
				stringBuilder.Append("						</slider>\n");
				stringBuilder.Append("					</control>\n");
				stringBuilder.Append("				</row>\n");
				stringBuilder.Append("			</tabpage>\n");
				// Closes tab, uidescription and ipm in the reverse of their opening order, which
				// keeps the XML well formed.
				stringBuilder.Append("		</tab>\n");
				stringBuilder.Append("	</uidescription>\n");
				stringBuilder.Append("</ipm>\n");
				// The result begins with <ipm> and ends with </ipm> followed by a newline, with no
				// XML declaration.
				return stringBuilder.ToString();
			}
		}
	}
}

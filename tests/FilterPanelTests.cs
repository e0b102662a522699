/*
 * Exercises the factories that turn a filter's layout description into Windows Forms controls, and
 * checks that changing those controls writes the filter's parameters. Tests get a filter from the
 * application engine and parse or build its layout through LayoutParser and FilterControlBuilder.
 * They then drive the controls directly, or invoke their protected On* methods by reflection so
 * events fire without real input. The All, Find and Raise helpers are internal, and the other test
 * classes reuse them for the same tree search and event raising.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using pelvavio.Base;
using pelvavio.Controller;
using pelvavio.Controller.Factory;
using pelvavio.Interface;
using pelvavio.Interface.Types;
using pelvavio.Windows.Forms.LchEditor;
using Xunit;
using IPM = pelvavio.Windows.Forms.IPM;

namespace pelvavio.Tests
{
    // A filter's panel built from its layout description by the factories.
    public class FilterPanelTests
    {
        /// <summary>
        /// Walks the control tree depth first, yielding each child before its own descendants; the
        /// parent passed in is never yielded itself. The recursion is lazy, so deeper levels are
        /// read only as the caller enumerates.
        /// </summary>
        internal static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in All(c))
                    yield return d;
            }
        }

        /// <summary>
        /// Returns the first control of type T in depth-first order, with the given Name when one
        /// is passed; a null name accepts any T. First throws InvalidOperationException when
        /// nothing matches, so a missing control fails the test at the lookup rather than later.
        /// </summary>
        internal static T Find<T>(Control parent, string name = null) where T : Control
        {
            return All(parent).OfType<T>().First(c => name == null || c.Name == name);
        }

        /// <summary>
        /// Looks up a protected method such as OnClick or OnMouseDown on Control and invokes it,
        /// which raises the event as if input had arrived. Invoke dispatches virtually, so an
        /// override in the control's own class runs. For a name that is not found, GetMethod
        /// returns null and the Invoke call throws.
        /// </summary>
        internal static void Raise(Control control, string method, EventArgs e)
        {
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        /// <summary>
        /// Asks the engine, reached through the ApplicationManager singleton, to create a filter by
        /// its catalogue name.
        /// </summary>
        private static Filter Filter(string name)
        {
            Engine engine = ApplicationManager.getInstance().getEngine();
            return engine.createFilter(name);
        }

        /// <summary>
        /// Builds a layout node by hand instead of parsing XML. Attributes come as alternating key
        /// and value, so ("enabled", "true") sets Attributes["enabled"] to "true", and a repeated
        /// key keeps its last value. An odd count reads past the end of the array and throws. The
        /// name is always x, which FourTabTypes checks on a tab control built without a name item.
        /// </summary>
        private static ControlDummy Dummy(ControlTypes kind, params string[] attributes)
        {
            ControlDummy dummy = new ControlDummy { ControlType = kind, Name = "x" };
            for (int i = 0; i < attributes.Length; i += 2)
                dummy.Attributes[attributes[i]] = attributes[i + 1];
            return dummy;
        }

        [Fact]
        public void EveryCataloguePanelIsBuiltAndWritesItsFilter()
        {
            // The main window must exist before a photo can be opened, and the Levels pipette
            // later samples the photo opened on the next line.
            TestFiles.MainWindowBehindLicence();
            ApplicationManager.getInstance().ParseArgs(new[] { TestFiles.Picture(TestFiles.Folder(), "panel.png") });
            // For each catalogue filter, these are the control types its built panel must contain
            // somewhere in its tree. IsInstanceOfType lets a subclass count as a match.
            Dictionary<string, Type[]> kinds = new Dictionary<string, Type[]>
            {
                { "Brightness", new[] { typeof(IPM.Label), typeof(IPM.Slider), typeof(IPM.CheckBox) } },
                { "Levels & Curves", new[] { typeof(IPM.ComboBox), typeof(IPM.Histogram), typeof(IPM.TwinSlopeView), typeof(pelvavio.Controller.Pipette.PipetteButton), typeof(IPM.DoubleTextBox) } },
                { "LCH", new[] { typeof(HuePage) } },
                { "Color Balance", new[] { typeof(IPM.ColorPicker), typeof(IPM.TextBox), typeof(IPM.Button) } },
                { "Dust Off", new[] { typeof(IPM.TabControl), typeof(pelvavio.Controller.DustOff.MainControl), typeof(pelvavio.Windows.Forms.ImageLabel), typeof(IPM.ListBox), typeof(Panel) } },
            };
            foreach (KeyValuePair<string, Type[]> entry in kinds)
            {
                Filter filter = Filter(entry.Key);
                // The filter is passed along with its layout text, so the controls created write
                // to that filter, which the rest of the test checks.
                FilterPanel panel = FilterControlBuilder.Build<FilterPanel>(filter, filter.getLayout());
                foreach (Type kind in entry.Value)
                    Assert.True(All(panel).Any(c => kind.IsInstanceOfType(c)), entry.Key + ": " + kind.Name);
            }

            Filter brightness = Filter("Brightness");
            FilterPanel p = FilterControlBuilder.Build<FilterPanel>(brightness, brightness.getLayout());
            // Setting properties in code is enough for the controls to write their parameters,
            // with no mouse or keyboard event. A checked box is stored as the integer 1.
            Find<IPM.Slider>(p, "brightness").Value = 25;
            Find<IPM.CheckBox>(p, "protectShadows").Checked = true;
            Assert.Equal(25, brightness.getParameter("brightness").Value.aInt);
            Assert.Equal(1, brightness.getParameter("protectShadows").Value.aInt);

            Filter levels = Filter("Levels & Curves");
            p = FilterControlBuilder.Build<FilterPanel>(levels, levels.getLayout());
            Find<IPM.ComboBox>(p, "channel").SelectedIndex = 1;
            IPM.DoubleTextBox gamma = Find<IPM.DoubleTextBox>(p, "gamma");
            // The gamma box gets its text and then a raised Validated event, as when focus leaves
            // it; the parameter is read only after both have happened.
            gamma.Text = "1.5";
            Raise(gamma, "OnValidated", EventArgs.Empty);
            // A left-button release at x 10, y 50 on the curve view produces the curve point read
            // back below as curve.red {0.05, 0.5}, with channel 1 selected above.
            Raise(Find<IPM.TwinSlopeView>(p), "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 10, 50, 0));
            // Clicking the pipette's first child by reflection starts a pick. The next left press
            // on the photo view then samples image point (3, 4), converted to view coordinates
            // with ToView, and PendingPick is null again afterwards.
            Find<pelvavio.Controller.Pipette.PipetteButton>(p).Controls[0].GetType().GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Find<pelvavio.Controller.Pipette.PipetteButton>(p).Controls[0], new object[] { EventArgs.Empty });
            PhotoView view = ApplicationManager.getInstance().getPhotoController().GetActivePhoto().View;
            Point at = view.ToView(new Point(3, 4));
            Raise(view, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0));
            Assert.Equal(1, levels.getParameter("channel").Value.aInt);
            Assert.Equal(1.5, levels.getParameter("gamma").Value.aDouble);
            Assert.Equal(new[] { 0.05, 0.5 }, levels.getParameter("curve.red").Value.aVector);
            Assert.Equal(new double[] { 100, 149, 237 }, levels.getParameter("blackDropper").Value.aVector);
            Assert.Null(PhotoView.PendingPick);

            Filter lch = Filter("LCH");
            p = FilterControlBuilder.Build<FilterPanel>(lch, lch.getLayout());
            // A negative offset is kept as given, because the hue page's slider range reaches
            // below zero, as HuePageRangesAndReadouts shows.
            Find<IPM.Slider>(p, "hue.offset").Value = -20;
            Assert.Equal(-20, lch.getParameter("hue.offset").Value.aInt);

            Filter balance = Filter("Color Balance");
            p = FilterControlBuilder.Build<FilterPanel>(balance, balance.getLayout());
            // SetColor stores the colour as the vector {1, 2, 3}. Clicking reset stores 1 in its
            // own parameter and leaves the colour vector as it was.
            Find<IPM.ColorPicker>(p).SetColor(Color.FromArgb(1, 2, 3));
            Find<IPM.Button>(p, "reset").PerformClick();
            Assert.Equal(new double[] { 1, 2, 3 }, balance.getParameter("color").Value.aVector);
            Assert.Equal(1, balance.getParameter("reset").Value.aInt);

            Filter dust = Filter("Dust Off");
            p = FilterControlBuilder.Build<FilterPanel>(dust, dust.getLayout());
            ((ComboBox)Find<IPM.TabControl>(p).Selector).SelectedIndex = 1;
            // SetReference stores the path as a one-element string array in dustImage.
            Find<pelvavio.Controller.DustOff.MainControl>(p).SetReference("/tmp/dust.nef");
            Assert.Equal(1, dust.getParameter("mode").Value.aInt);
            Assert.True(Find<IPM.TabControl>(p).Pages[1].Visible);
            Assert.Equal(new[] { "/tmp/dust.nef" }, dust.getParameter("dustImage").Value.aArray);
            Find<pelvavio.Windows.Forms.Slider>(p, "quickfix.contrast").Value = 7;
            Assert.Equal(7, dust.getParameter("quickfix.contrast").Value.aInt);
        }

        [Fact]
        public void ParserFillsNamesItemsTooltipsAndEnabled()
        {
            // Parse returns the layout's top-level nodes, and Single requires exactly one. Tab
            // type, page names and page texts arrive as indexed nameitemN and textitemN
            // attributes, with text ids still unresolved as @-prefixed strings.
            ControlDummy tab = LayoutParser.Parse(Filter("Dust Off").getLayout()).Single();
            Assert.Equal(ControlTypes.TabControl, tab.ControlType);
            Assert.Equal("combobox", tab.Attributes["tabtype"]);
            Assert.Equal("mode", tab.Attributes["nameitem0"]);
            Assert.Equal("@Application.Filter.Manual", tab.Attributes["textitem1"]);
            // Only TabPage children are counted, since the node's children are filtered by type
            // here.
            Assert.Equal(2, tab.Children.Count(c => c.ControlType == ControlTypes.TabPage));
            List<ControlDummy> levels = LayoutParser.Parse(Filter("Levels & Curves").getLayout());
            // A tooltip is read into the attribute bag like any other attribute, here on the first
            // child of the first Levels node.
            Assert.Equal("@Application.Filter.Channel", levels[0].Children[0].Attributes["tooltip"]);
            // The slider sits under the second top-level node. Its name goes into Name, while
            // maxvalue and enabled stay as strings in Attributes.
            ControlDummy slider = LayoutParser.Parse(Filter("Brightness").getLayout())[1].Children[0];
            Assert.Equal("brightness", slider.Name);
            Assert.Equal("100", slider.Attributes["maxvalue"]);
            Assert.Equal("true", slider.Attributes["enabled"]);

            // A checkbox with a nested textitem takes that item's text as its own text attribute,
            // and enabled false carries into the built control. The factory is called with no
            // filter.
            ControlDummy off = LayoutParser.Parse("<ipm><uidescription><checkbox enabled=\"false\"><textitem name=\"c\" text=\"t\"/></checkbox></uidescription></ipm>")[0];
            Assert.False(CheckBoxFactory.getInstance().buildFromControlDummy(null, off).Enabled);
            Assert.Equal("t", off.Attributes["text"]);
            // The histogram's name is set to "true" to show that only the enabled attribute
            // decides Enabled.
            ControlDummy histogram = LayoutParser.Parse("<ipm><uidescription><histogram enabled=\"false\" name=\"true\"/></uidescription></ipm>")[0];
            Assert.False(HistogramFactory.getInstance().buildFromControlDummy(null, histogram).Enabled);
            // The enabled value is compared without regard to case, and a label with no enabled
            // attribute at all is built disabled.
            Assert.True(LabelFactory.getInstance().buildFromControlDummy(null, Dummy(ControlTypes.Label, "enabled", "TRUE")).Enabled);
            Assert.False(LabelFactory.getInstance().buildFromControlDummy(null, Dummy(ControlTypes.Label)).Enabled);
        }

        [Fact]
        public void ItemsStopAtTheFirstGapAndLoneAmpersandsAreDoubled()
        {
            // Items are read from textitem0 upward and stop at the first missing index, so
            // textitem3 after the gap at 2 is dropped. A single & is doubled so Windows Forms
            // shows it instead of underlining the next letter. Text that already holds && is kept
            // whole, its lone & included.
            IPM.ComboBox combo = (IPM.ComboBox)ComboBoxFactory.getInstance().buildFromControlDummy(null,
                Dummy(ControlTypes.ComboBox, "enabled", "true", "textitem0", "Black & White", "textitem1", "A && B & C", "textitem3", "lost"));
            Assert.Equal(new[] { "Black && White", "A && B & C" }, combo.Items.Cast<object>().Select(i => i.ToString()));

            // The extended tab control applies the same gap and ampersand rules to its page
            // titles.
            IPM.ExtendedTabControl tabs = (IPM.ExtendedTabControl)TabFactory.getInstance().buildFromControlDummy(null,
                Dummy(ControlTypes.TabControl, "textitem0", "One & Two", "textitem1", "Three", "textitem3", "lost"));
            Assert.Equal(new[] { "One && Two", "Three" }, tabs.TabPages.Cast<TabPage>().Select(t => t.Text));
        }

        [Fact]
        public void StaticBoxesStartUnselectedAndNeverDeleteDynamicOnesMay()
        {
            // The combo and list factories take the same options, so each case runs for both
            // kinds.
            foreach (ControlTypes kind in new[] { ControlTypes.ComboBox, ControlTypes.LISTBOX })
            {
                Func<ControlDummy, Control> build = d => kind == ControlTypes.ComboBox
                    ? ComboBoxFactory.getInstance().buildFromControlDummy(null, d) : ListBoxFactory.getInstance().buildFromControlDummy(null, d);
                // dynamic lets the same property names be read on whichever box was built. A
                // static box, with dynamic given as FALSE in any case, has no parameter array and
                // starts at index -1 even with an item present. It never enables deleting, even
                // with deletableItems true.
                dynamic fixedBox = build(Dummy(kind, "dynamic", "FALSE", "deletableItems", "true", "textitem0", "a", "enabled", "true"));
                Assert.Null(fixedBox.Parameters);
                Assert.Equal(-1, ((IPMParameter)fixedBox.Parameter).Value.aInt);
                Assert.False(fixedBox.DeleteButtonEnabled);

                // A dynamic box exposes selectedIndex then value, in that order, enables deleting
                // and does not suppress value change events.
                dynamic dynamicBox = build(Dummy(kind, "dynamic", "true", "deletableItems", "true"));
                Assert.Equal(new[] { "selectedIndex", "value" }, ((IPMParameter[])dynamicBox.Parameters).Select(p => p.Name));
                Assert.True(dynamicBox.DeleteButtonEnabled);
                Assert.False(dynamicBox.SuppressValueChangeEvents);
            }
        }

        [Fact]
        public void NumericTextBoxesKeepTheirLimitsAndDisabledMeansReadOnlyGrey()
        {
            // The comma in "2,5" is read as a decimal separator, giving a maximum of 2.5.
            pelvavio.Windows.Forms.DoubleTextBox real = (pelvavio.Windows.Forms.DoubleTextBox)TextBoxFactory.getInstance().buildFromControlDummy(null,
                Dummy(ControlTypes.TextBoxType, "isNumeric", "double", "maximum", "2,5", "minimum", "-1", "text", "ignored"));
            // 7 lies above the maximum, so Value is held at 2.5, while Text keeps nothing but the
            // digit 7; the clamped value is not written back into the text.
            real.Text = "7";
            Assert.Equal(2.5, real.Value);
            Assert.Equal("", real.Text.Replace("7", ""));
            // An integer box given only a minimum starts at that minimum, 3.
            pelvavio.Windows.Forms.IntegerTextBox whole = (pelvavio.Windows.Forms.IntegerTextBox)TextBoxFactory.getInstance().buildFromControlDummy(null,
                Dummy(ControlTypes.TextBoxType, "isNumeric", "int", "minimum", "3"));
            Assert.Equal(3, whole.Value);

            // enabled false overrides readonly false: the box becomes read-only with the lighter
            // grey 127. A box that is only read-only gets the darker grey 75.
            TextBox text = (TextBox)TextBoxFactory.getInstance().buildFromControlDummy(null,
                Dummy(ControlTypes.TextBoxType, "readonly", "false", "enabled", "false"));
            Assert.True(text.ReadOnly);
            Assert.Equal(Color.FromArgb(127, 127, 127), text.ForeColor);
            text = (TextBox)TextBoxFactory.getInstance().buildFromControlDummy(null, Dummy(ControlTypes.TextBoxType, "readonly", "true"));
            Assert.True(text.ReadOnly);
            Assert.Equal(Color.FromArgb(75, 75, 75), text.ForeColor);
            // Built from an element: its own name, and enabled "true" leaves readonly as given.
            System.Xml.XmlDocument layout = new System.Xml.XmlDocument();
            layout.LoadXml("<textbox name=\"caption\" enabled=\"true\" readonly=\"true\"/>");
            // buildControl takes the XML element itself rather than a ControlDummy, and reads the
            // name from the element.
            text = (TextBox)TextBoxFactory.getInstance().buildControl(layout.DocumentElement);
            Assert.Equal("caption", text.Name);
            Assert.True(text.ReadOnly);
        }

        [Fact]
        public void FourTabTypes()
        {
            // The Brightness filter serves as the owner: a selector's choice is written to the
            // parameter named by nameitem, as r shows below.
            Filter filter = Filter("Brightness");
            // A combobox tab type makes an IPM.ComboBox selector and takes its Name from
            // nameitem0, mode, with one page per textitem.
            IPM.TabControl combo = (IPM.TabControl)TabFactory.getInstance().buildFromControlDummy(filter,
                Dummy(ControlTypes.TabControl, "tabtype", "combobox", "textitem0", "A", "nameitem0", "mode", "textitem1", "B", "nameitem1", "mode"));
            Assert.IsType<IPM.ComboBox>(combo.Selector);
            Assert.Equal("mode", combo.Name);
            Assert.Equal(2, combo.Pages.Count);

            IPM.TabControl radio = (IPM.TabControl)TabFactory.getInstance().buildFromControlDummy(filter,
                Dummy(ControlTypes.TabControl, "tabtype", "radiobutton", "textitem0", "A", "nameitem0", "r", "textitem1", "B", "nameitem1", "r", "textitem2", "C", "nameitem2", "r"));
            // Three radio items give a selector of 100 by 60.
            Assert.Equal(new Size(100, 60), radio.Selector.Size);
            ((RadioButton)radio.Selector.Controls[2]).Checked = true;
            Assert.True(radio.Pages[2].Visible);
            Assert.Equal(2, filter.getParameter("r").Value.aInt);

            // A twirler takes its caption from title and has a single page, which stays hidden
            // until the twirler is clicked.
            IPM.TabControl twirler = (IPM.TabControl)TabFactory.getInstance().buildFromControlDummy(filter,
                Dummy(ControlTypes.TabControl, "tabtype", "twirler", "name", "more", "title", "More"));
            Assert.IsType<pelvavio.Windows.Forms.Twirler>(twirler.Selector);
            Assert.False(twirler.Pages[0].Visible);
            Raise(twirler.Selector, "OnClick", EventArgs.Empty);
            Assert.True(twirler.Pages[0].Visible);

            // visible False leaves no selector at all, but the TabPage children still become
            // pages. With no nameitem, the control keeps the dummy's name, x.
            ControlDummy hidden = Dummy(ControlTypes.TabControl, "visible", "False");
            hidden.Children.Add(new ControlDummy { ControlType = ControlTypes.TabPage });
            hidden.Children.Add(new ControlDummy { ControlType = ControlTypes.TabPage });
            IPM.TabControl bare = (IPM.TabControl)TabFactory.getInstance().buildFromControlDummy(filter, hidden);
            Assert.Null(bare.Selector);
            Assert.Equal(2, bare.Pages.Count);
            Assert.Equal("x", bare.Name);

            // An unknown tab type falls back to ExtendedTabControl; IsType checks for that exact
            // type.
            Assert.IsType<IPM.ExtendedTabControl>(TabFactory.getInstance().buildFromControlDummy(filter, Dummy(ControlTypes.TabControl, "tabtype", "other", "textitem0", "A")));
        }

        [Fact]
        public void HuePageRangesAndReadouts()
        {
            HuePage page = new HuePage();
            // CreateControl forces the page to be created before its readouts and slider are
            // looked up.
            page.CreateControl();
            Control input = Find<Control>(page, "Input"), output = Find<Control>(page, "Output");
            pelvavio.Windows.Forms.Slider slider = Find<pelvavio.Windows.Forms.Slider>(page);
            // Angles 0, 1 and 2 give symmetric slider ranges of 60, 120 and 180 either side of
            // zero. The upper end is read from MaxProposed, not Maximum.
            int[] ranges = { 60, 120, 180 };
            for (int angle = 0; angle < 3; angle++)
            {
                page.Angle = angle;
                Assert.Equal(-ranges[angle], slider.Minimum);
                Assert.Equal(ranges[angle], slider.MaxProposed);
            }
            page.Angle = 0;
            slider.Value = 20;
            // _spectrum is a private field declared on LchBasePage, which HuePage derives from. It
            // is read by reflection so that mouse events can be raised on it.
            Control spectrum = (Control)typeof(LchBasePage).GetField("_spectrum", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);

            // Pointer at hue 0, top: output 0 + 60 - 20.
            Raise(spectrum, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0));
            // Readouts are whole degrees followed by the degree sign.
            Assert.Equal("0\u00b0", input.Text);
            Assert.Equal("40\u00b0", output.Text);

            // A colour of hue 10 on the flat curve: 10 - 20 wraps to 350.
            page.HighLight(new LchColor { h = 10 / 360.0 });
            Assert.Equal("10\u00b0", input.Text);
            Assert.Equal("350\u00b0", output.Text);

            // A curve point at hue 0, top: the hue plus one, and 1 + 60 - 20.
            Raise(spectrum, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Assert.Equal("1\u00b0", input.Text);
            Assert.Equal("41\u00b0", output.Text);

            // The filter keeps the curve: a page built again for it shows the point at the top.
            Filter lch = Filter("LCH");
            // The filter is assigned before the click, so the point at spectrum x 127 on the top
            // edge is stored where the second page can read it.
            page.Filter = lch;
            Raise(spectrum, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 127, 0, 0));
            HuePage again = new HuePage();
            again.Filter = lch;
            // h of 127 / 253.0 is taken as the hue under spectrum x 127, so the new page reports
            // the output for the point set above.
            again.HighLight(new LchColor { h = 127 / 253.0 });
            Assert.Equal("241\u00b0", Find<Control>(again, "Output").Text);
        }
    }
}

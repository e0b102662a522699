/*
 * Builds a scrolling preferences page where each metadata field gets a row with a checkbox, a
 * translated label and a value control. The rows sit under one header checkbox per group, with a
 * select-all checkbox at the top. The constructor builds the controls, then calls InitMetaHelpers,
 * then LoadValues, which copies stored strings into them; SaveValues writes them back. Both walk
 * the fields by index and cast the index to MetaDataSetIds, so _metaCheckboxes and
 * _metaValueControl must keep their entries in the enum's order, and the enum member names become
 * the Stickinator keys. Every value is kept as a string: list items joined by newlines, the rating
 * as decimal text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Languages;

namespace pelvavio.Controller.Preferences
{
    /// <summary>The metadata fields of the preferences, in the slots of the page's lists.</summary>
    public enum MetaDataSetIds
    {
        /// <summary>
        /// Order matters here: LoadValues and SaveValues cast a list index to this enum, so member
        /// i must match slot i of the page's lists. Each name, through ToString, also forms the
        /// stored key, so renaming a member leaves its saved value under the old key.
        /// </summary>
        TagsLabel,
        TagsRating,
        TagsKeyword,
        DescriptionDescription,
        DescriptionTitle,
        DescriptionCopyright,
        ContactCreator,
        ContactJobTitle,
        ContactAdress,
        ContactCity,
        ContactState,
        ContactCountry,
        ContactPostalCode,
        ContactEmail,
        ContactPhone,
        ContactWebsite,
        ContentHeadline,
        ContentSubject,
        ContentGenre,
        ContentScene,
        ContentLocation,
        ContentCountry,
        ContentWriter,
        OriginDate,
        OriginCity,
        OriginState,
        OriginCountry,
        OriginJob,
        OriginInstructions,
        OriginProvider,
        OriginSource,
        OriginRights,
        CategorriesCategorries,
        CategorriesSub
    }

    /// <summary>
    /// The metadata page of the preferences: per field a checkbox (whether it is used), a label
    /// and its value; a header checkbox per group and one for all. The values are kept in
    /// Stickinator.
    /// </summary>
    public partial class MetaDataContent
    {
        /// <summary>
        /// Prefix of every stored key: TagsRating's value is kept under
        /// Preferences.MetaData.TagsRating and its checkbox under
        /// Preferences.MetaData.TagsRating.Use.
        /// </summary>
        private const string KEY = "Preferences.MetaData.";
        /// <summary>
        /// The ids under each header checkbox, one list per group, which LoadValues passes to
        /// CheckParentCheckBox with that group's header. Together the six lists name all 34 enum
        /// members, each once.
        /// </summary>
        private static readonly List<MetaDataSetIds> s_TagsIds = new List<MetaDataSetIds> { MetaDataSetIds.TagsLabel, MetaDataSetIds.TagsRating, MetaDataSetIds.TagsKeyword };
        private static readonly List<MetaDataSetIds> s_DescriptionIds = new List<MetaDataSetIds> { MetaDataSetIds.DescriptionDescription, MetaDataSetIds.DescriptionTitle, MetaDataSetIds.DescriptionCopyright };
        private static readonly List<MetaDataSetIds> s_ContactIds = new List<MetaDataSetIds> { MetaDataSetIds.ContactCreator, MetaDataSetIds.ContactJobTitle, MetaDataSetIds.ContactAdress, MetaDataSetIds.ContactCity, MetaDataSetIds.ContactState, MetaDataSetIds.ContactCountry, MetaDataSetIds.ContactPostalCode, MetaDataSetIds.ContactEmail, MetaDataSetIds.ContactPhone, MetaDataSetIds.ContactWebsite };
        private static readonly List<MetaDataSetIds> s_ContentIds = new List<MetaDataSetIds> { MetaDataSetIds.ContentHeadline, MetaDataSetIds.ContentSubject, MetaDataSetIds.ContentGenre, MetaDataSetIds.ContentScene, MetaDataSetIds.ContentLocation, MetaDataSetIds.ContentCountry, MetaDataSetIds.ContentWriter };
        private static readonly List<MetaDataSetIds> s_OriginIds = new List<MetaDataSetIds> { MetaDataSetIds.OriginDate, MetaDataSetIds.OriginCity, MetaDataSetIds.OriginState, MetaDataSetIds.OriginCountry, MetaDataSetIds.OriginJob, MetaDataSetIds.OriginInstructions, MetaDataSetIds.OriginProvider, MetaDataSetIds.OriginSource, MetaDataSetIds.OriginRights };
        private static readonly List<MetaDataSetIds> s_CategoriesIds = new List<MetaDataSetIds> { MetaDataSetIds.CategorriesCategorries, MetaDataSetIds.CategorriesSub };

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Indexed by MetaDataSetIds, like _metaCheckboxes and _metaLabels: slot i is the control
        /// whose value LoadValues and SaveValues move under field i's key.
        /// </summary>
        private List<System.Windows.Forms.Control> _metaValueControl;
        private List<pelvavio.Windows.Forms.CheckBox> _metaCheckboxes;
        private List<pelvavio.Windows.Forms.Label> _metaLabels;
        /// <summary>
        /// The one top-down column that holds every header and row. Row adds its rows to it
        /// directly, so it must exist before the first Row call.
        /// </summary>
        private FlowLayoutPanel _page;
        private pelvavio.Windows.Forms.CheckBox _cbSelectAll;
        private pelvavio.Windows.Forms.CheckBox _cbTagsHeader;
        private pelvavio.Windows.Forms.CheckBox _cbDescriptionHeader;
        private pelvavio.Windows.Forms.CheckBox _cbContactHeader;
        private pelvavio.Windows.Forms.CheckBox _cbContentHeader;
        private pelvavio.Windows.Forms.CheckBox _cbOriginHeader;
        private pelvavio.Windows.Forms.CheckBox _cbCategorriesHeader;
        private pelvavio.Windows.Forms.CheckBox _cbTagsLabel;
        private pelvavio.Windows.Forms.Label _lblTagsLabel;
        private pelvavio.Windows.Forms.CheckBox _cbTagsRating;
        private pelvavio.Windows.Forms.Label _lblTagsRating;
        private pelvavio.Windows.Forms.CheckBox _cbTagsKeyword;
        private pelvavio.Windows.Forms.Label _lblTagsKeyword;
        private pelvavio.Windows.Forms.CheckBox _cbDescriptionDescription;
        private pelvavio.Windows.Forms.CheckBox _cbDescriptionTitle;
        private pelvavio.Windows.Forms.Label _lblDescriptionTitle;
        private pelvavio.Windows.Forms.CheckBox _cbDescriptionCopyright;
        private pelvavio.Windows.Forms.Label _lblDescriptionCopyright;
        private pelvavio.Windows.Forms.CheckBox _cbContactCreator;
        private pelvavio.Windows.Forms.Label _lblContactCreator;
        private pelvavio.Windows.Forms.CheckBox _cbContactJobTitle;
        private pelvavio.Windows.Forms.Label _lblContactJobTitle;
        private pelvavio.Windows.Forms.CheckBox _cbContactAdress;
        private pelvavio.Windows.Forms.Label _lblContactAdress;
        private pelvavio.Windows.Forms.CheckBox _cbContactCity;
        private pelvavio.Windows.Forms.Label _lblContactCity;
        private pelvavio.Windows.Forms.CheckBox _cbContactState;
        private pelvavio.Windows.Forms.Label _lblContactState;
        private pelvavio.Windows.Forms.CheckBox _cbContactCountry;
        private pelvavio.Windows.Forms.Label _lblContactCountry;
        private pelvavio.Windows.Forms.CheckBox _cbContactPostalCode;
        private pelvavio.Windows.Forms.Label _lblContactPostalCode;
        private pelvavio.Windows.Forms.CheckBox _cbContactEmail;
        private pelvavio.Windows.Forms.Label _lblContactEmail;
        private pelvavio.Windows.Forms.CheckBox _cbContactPhone;
        private pelvavio.Windows.Forms.Label _lblContactPhone;
        private pelvavio.Windows.Forms.CheckBox _cbContactWebsite;
        private pelvavio.Windows.Forms.Label _lblContactWebsite;
        private pelvavio.Windows.Forms.CheckBox _cbContentHeadline;
        private pelvavio.Windows.Forms.Label _lblContentHeadline;
        private pelvavio.Windows.Forms.CheckBox _cbContentSubject;
        private pelvavio.Windows.Forms.Label _lblContentSubject;
        private pelvavio.Windows.Forms.CheckBox _cbContentGenre;
        private pelvavio.Windows.Forms.Label _lblContentGenre;
        private pelvavio.Windows.Forms.CheckBox _cbContentScene;
        private pelvavio.Windows.Forms.Label _lblContentScene;
        private pelvavio.Windows.Forms.CheckBox _cbContentLocation;
        private pelvavio.Windows.Forms.Label _lblContentLocation;
        private pelvavio.Windows.Forms.CheckBox _cbContentCountry;
        private pelvavio.Windows.Forms.Label _lblContentCountry;
        private pelvavio.Windows.Forms.CheckBox _cbContentWriter;
        private pelvavio.Windows.Forms.Label _lblContentWriter;
        private pelvavio.Windows.Forms.CheckBox _cbOriginDate;
        private pelvavio.Windows.Forms.Label _lblOriginDate;
        private pelvavio.Windows.Forms.CheckBox _cbOriginCity;
        private pelvavio.Windows.Forms.Label _lblOriginCity;
        private pelvavio.Windows.Forms.CheckBox _cbOriginState;
        private pelvavio.Windows.Forms.Label _lblOriginState;
        private pelvavio.Windows.Forms.CheckBox _cbOriginCountry;
        private pelvavio.Windows.Forms.Label _lblOriginCountry;
        private pelvavio.Windows.Forms.CheckBox _cbOriginJob;
        private pelvavio.Windows.Forms.Label _lblOriginJob;
        private pelvavio.Windows.Forms.CheckBox _cbOriginInstructions;
        private pelvavio.Windows.Forms.Label _lblOriginInstructions;
        private pelvavio.Windows.Forms.CheckBox _cbOriginProvider;
        private pelvavio.Windows.Forms.Label _lblOriginProvider;
        private pelvavio.Windows.Forms.CheckBox _cbOriginSource;
        private pelvavio.Windows.Forms.Label _lblOriginSource;
        private pelvavio.Windows.Forms.CheckBox _cbOriginRights;
        private pelvavio.Windows.Forms.Label _lblOriginRights;
        private pelvavio.Windows.Forms.CheckBox _cbCategorriesCategorries;
        private pelvavio.Windows.Forms.Label _lblCategorriesCategorries;
        private pelvavio.Windows.Forms.CheckBox _cbCategorriesSub;
        private pelvavio.Windows.Forms.Label _lblCategorriesSub;
        private pelvavio.Windows.Forms.ComboBox _comboTagsLabel;
        /// <summary>
        /// The rating runs from 0 to 5; SetValue assigning anything outside that range throws.
        /// </summary>
        private NumericUpDown _rsTagsRating;
        private pelvavio.Windows.Forms.ListBox _lbTagsKeyword;
        private pelvavio.Windows.Forms.EditableComboBox _comboKeyword;
        private System.Windows.Forms.Button _btnKeywordAdd;
        private System.Windows.Forms.Button _btnKeywordDelete;
        private pelvavio.Windows.Forms.EditableComboBox _comboCategorriesCategorries;
        private pelvavio.Windows.Forms.ListBox _lbCategorriesSub;
        private pelvavio.Windows.Forms.EditableComboBox _comboCategorriesSub;
        private System.Windows.Forms.Button _btnCategorriesSubAdd;
        private System.Windows.Forms.Button _btnCategorriesSubDelete;
        private pelvavio.Windows.Forms.TextBox _tbDescriptionDescription;
        private pelvavio.Windows.Forms.TextBox _tbDescriptionTitle;
        private pelvavio.Windows.Forms.TextBox _tbDescriptionCopyright;
        private pelvavio.Windows.Forms.TextBox _tbContactCreator;
        private pelvavio.Windows.Forms.TextBox _tbContactJobTitle;
        private pelvavio.Windows.Forms.TextBox _tbContactAdress;
        private pelvavio.Windows.Forms.TextBox _tbContactCity;
        private pelvavio.Windows.Forms.TextBox _tbContactState;
        private pelvavio.Windows.Forms.TextBox _tbContactCountry;
        private pelvavio.Windows.Forms.TextBox _tbContactPostalCode;
        private pelvavio.Windows.Forms.TextBox _tbContactEmail;
        private pelvavio.Windows.Forms.TextBox _tbContactPhone;
        private pelvavio.Windows.Forms.TextBox _tbContactWebsite;
        private pelvavio.Windows.Forms.TextBox _tbContentHeadline;
        private pelvavio.Windows.Forms.TextBox _tbContentSubject;
        private pelvavio.Windows.Forms.TextBox _tbContentGenre;
        private pelvavio.Windows.Forms.TextBox _tbContentScene;
        private pelvavio.Windows.Forms.TextBox _tbContentLocation;
        private pelvavio.Windows.Forms.TextBox _tbContentCountry;
        private pelvavio.Windows.Forms.TextBox _tbContentWriter;
        private pelvavio.Windows.Forms.TextBox _tbOriginDate;
        private pelvavio.Windows.Forms.TextBox _tbOriginCity;
        private pelvavio.Windows.Forms.TextBox _tbOriginState;
        private pelvavio.Windows.Forms.TextBox _tbOriginCountry;
        private pelvavio.Windows.Forms.TextBox _tbOriginJob;
        private pelvavio.Windows.Forms.TextBox _tbOriginInstructions;
        private pelvavio.Windows.Forms.TextBox _tbOriginProvider;
        private pelvavio.Windows.Forms.TextBox _tbOriginSource;
        private pelvavio.Windows.Forms.TextBox _tbOriginRights;

        /// <summary>
        /// The order matters: LoadValues writes into the controls and reads their lists, so
        /// everything must be built before it runs.
        /// </summary>
        public MetaDataContent()
        {
            InitializeComponent();
            InitMetaHelpers();
            LoadValues();
        }

        /// <summary>
        /// Value controls are made first and the page is filled afterwards, because Row places a
        /// finished value control. The order of the Check and Row calls is the order on screen:
        /// select-all, then each header followed by its indented rows. The text fields get their
        /// length caps here, such as 10 characters for the date and 2000 for the description; only
        /// the date field also handles Enter. The description's label is kept only in a local.
        /// SuspendLayout and ResumeLayout(false) hold layout off while the many controls are added.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            SuspendLayout();
            _page = new FlowLayoutPanel();
            _page.Dock = DockStyle.Fill;
            _page.AutoScroll = true;
            _page.FlowDirection = FlowDirection.TopDown;
            _page.WrapContents = false;
            _cbSelectAll = Check("@Application.MetaData.SelectAll", _cbSelectAll_Click);
            _page.Controls.Add(_cbSelectAll);

            _comboTagsLabel = new pelvavio.Windows.Forms.ComboBox();
            _comboTagsLabel.Width = 120;
            _comboTagsLabel.Items.AddRange(new object[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" });
            _rsTagsRating = new NumericUpDown();
            _rsTagsRating.Maximum = 5;
            _rsTagsRating.Width = 50;
            _comboKeyword = new pelvavio.Windows.Forms.EditableComboBox();
            _comboKeyword.Width = 160;
            _comboKeyword.TextChanged += new EventHandler(_comboKeyword_TextChanged);
            _btnKeywordAdd = ListButton("@Application.MetaData.Add", _btnKeywordAdd_Click);
            _btnKeywordDelete = ListButton("@Application.MetaData.Delete", _btnKeywordDelete_Click);
            _lbTagsKeyword = new pelvavio.Windows.Forms.ListBox();
            _lbTagsKeyword.Width = 160;
            _lbTagsKeyword.Height = 60;
            _lbTagsKeyword.selectedItemChangeEvent += new pelvavio.Windows.Forms.ListBox.SelectedItemChangeEvent(_lbTagsKeyword_selectedItemChangeEvent);
            _comboCategorriesCategorries = new pelvavio.Windows.Forms.EditableComboBox();
            _comboCategorriesCategorries.Width = 60;
            _comboCategorriesSub = new pelvavio.Windows.Forms.EditableComboBox();
            _comboCategorriesSub.Width = 160;
            _comboCategorriesSub.TextChanged += new EventHandler(_comboCategorriesSub_TextChanged);
            _btnCategorriesSubAdd = ListButton("@Application.MetaData.Add", _btnCategorriesSubAdd_Click);
            _btnCategorriesSubDelete = ListButton("@Application.MetaData.Delete", _btnCategorriesSubDelete_Click);
            _lbCategorriesSub = new pelvavio.Windows.Forms.ListBox();
            _lbCategorriesSub.Width = 160;
            _lbCategorriesSub.Height = 60;
            _lbCategorriesSub.selectedItemChangeEvent += new pelvavio.Windows.Forms.ListBox.SelectedItemChangeEvent(_lbCategorriesSub_selectedItemChangeEvent);
            _tbDescriptionDescription = Ascii(2000);
            _tbDescriptionTitle = Ascii(64);
            _tbDescriptionCopyright = Ascii(128);
            _tbContactCreator = Ascii(32);
            _tbContactJobTitle = Ascii(32);
            _tbContactAdress = Ascii(128);
            _tbContactCity = Ascii(32);
            _tbContactState = Ascii(32);
            _tbContactCountry = Ascii(64);
            _tbContactPostalCode = Ascii(16);
            _tbContactEmail = Ascii(128);
            _tbContactPhone = Ascii(32);
            _tbContactWebsite = Ascii(128);
            _tbContentHeadline = Ascii(256);
            _tbContentSubject = Ascii(32);
            _tbContentGenre = Ascii(64);
            _tbContentScene = Ascii(64);
            _tbContentLocation = Ascii(32);
            _tbContentCountry = Ascii(64);
            _tbContentWriter = Ascii(32);
            _tbOriginDate = Ascii(10);
            _tbOriginCity = Ascii(32);
            _tbOriginState = Ascii(32);
            _tbOriginCountry = Ascii(64);
            _tbOriginJob = Ascii(32);
            _tbOriginInstructions = Ascii(256);
            _tbOriginProvider = Ascii(32);
            _tbOriginSource = Ascii(32);
            _tbOriginRights = Ascii(128);
            _tbOriginDate.Enter += new EventHandler(_tbOriginDate_Enter);

            _cbTagsHeader = Check("@Application.MetaData.Tags", _cbTagsHeader_Click);
            _page.Controls.Add(_cbTagsHeader);
            _cbTagsLabel = Row("TagsLabel", out _lblTagsLabel, _comboTagsLabel);
            _cbTagsRating = Row("TagsRating", out _lblTagsRating, _rsTagsRating);
            _cbTagsKeyword = Row("TagsKeyword", out _lblTagsKeyword, List(_comboKeyword, _btnKeywordAdd, _btnKeywordDelete, _lbTagsKeyword));
            _cbDescriptionHeader = Check("@Application.MetaData.Description", _cbDescriptionHeader_Click);
            _page.Controls.Add(_cbDescriptionHeader);
            pelvavio.Windows.Forms.Label descriptionLabel;
            _cbDescriptionDescription = Row("DescriptionDescription", out descriptionLabel, _tbDescriptionDescription);
            _cbDescriptionTitle = Row("DescriptionTitle", out _lblDescriptionTitle, _tbDescriptionTitle);
            _cbDescriptionCopyright = Row("DescriptionCopyright", out _lblDescriptionCopyright, _tbDescriptionCopyright);
            _cbContactHeader = Check("@Application.MetaData.Contact", _cbContactHeader_Click);
            _page.Controls.Add(_cbContactHeader);
            _cbContactCreator = Row("ContactCreator", out _lblContactCreator, _tbContactCreator);
            _cbContactJobTitle = Row("ContactJobTitle", out _lblContactJobTitle, _tbContactJobTitle);
            _cbContactAdress = Row("ContactAdress", out _lblContactAdress, _tbContactAdress);
            _cbContactCity = Row("ContactCity", out _lblContactCity, _tbContactCity);
            _cbContactState = Row("ContactState", out _lblContactState, _tbContactState);
            _cbContactCountry = Row("ContactCountry", out _lblContactCountry, _tbContactCountry);
            _cbContactPostalCode = Row("ContactPostalCode", out _lblContactPostalCode, _tbContactPostalCode);
            _cbContactEmail = Row("ContactEmail", out _lblContactEmail, _tbContactEmail);
            _cbContactPhone = Row("ContactPhone", out _lblContactPhone, _tbContactPhone);
            _cbContactWebsite = Row("ContactWebsite", out _lblContactWebsite, _tbContactWebsite);
            _cbContentHeader = Check("@Application.MetaData.Content", _cbContentHeader_Click);
            _page.Controls.Add(_cbContentHeader);
            _cbContentHeadline = Row("ContentHeadline", out _lblContentHeadline, _tbContentHeadline);
            _cbContentSubject = Row("ContentSubject", out _lblContentSubject, _tbContentSubject);
            _cbContentGenre = Row("ContentGenre", out _lblContentGenre, _tbContentGenre);
            _cbContentScene = Row("ContentScene", out _lblContentScene, _tbContentScene);
            _cbContentLocation = Row("ContentLocation", out _lblContentLocation, _tbContentLocation);
            _cbContentCountry = Row("ContentCountry", out _lblContentCountry, _tbContentCountry);
            _cbContentWriter = Row("ContentWriter", out _lblContentWriter, _tbContentWriter);
            _cbOriginHeader = Check("@Application.MetaData.Origin", _cbOriginHeader_Click);
            _page.Controls.Add(_cbOriginHeader);
            _cbOriginDate = Row("OriginDate", out _lblOriginDate, _tbOriginDate);
            _cbOriginCity = Row("OriginCity", out _lblOriginCity, _tbOriginCity);
            _cbOriginState = Row("OriginState", out _lblOriginState, _tbOriginState);
            _cbOriginCountry = Row("OriginCountry", out _lblOriginCountry, _tbOriginCountry);
            _cbOriginJob = Row("OriginJob", out _lblOriginJob, _tbOriginJob);
            _cbOriginInstructions = Row("OriginInstructions", out _lblOriginInstructions, _tbOriginInstructions);
            _cbOriginProvider = Row("OriginProvider", out _lblOriginProvider, _tbOriginProvider);
            _cbOriginSource = Row("OriginSource", out _lblOriginSource, _tbOriginSource);
            _cbOriginRights = Row("OriginRights", out _lblOriginRights, _tbOriginRights);
            _cbCategorriesHeader = Check("@Application.MetaData.Categorries", _cbCategorriesHeader_Click);
            _page.Controls.Add(_cbCategorriesHeader);
            _cbCategorriesCategorries = Row("CategorriesCategorries", out _lblCategorriesCategorries, _comboCategorriesCategorries);
            _cbCategorriesSub = Row("CategorriesSub", out _lblCategorriesSub, List(_comboCategorriesSub, _btnCategorriesSubAdd, _btnCategorriesSubDelete, _lbCategorriesSub));

            Controls.Add(_page);
            Size = new Size(420, 360);
            ResumeLayout(false);
        }

        /// <summary>
        /// Header checkbox, with its text looked up by language id, sized to that text and given
        /// the caller's click handler. Unlike Row it adds nothing to the page, so the caller adds
        /// it.
        /// </summary>
        private pelvavio.Windows.Forms.CheckBox Check(string textId, EventHandler click)
        {
            pelvavio.Windows.Forms.CheckBox check = new pelvavio.Windows.Forms.CheckBox();
            check.Text = Language.Instance.getStringForId(textId);
            check.AutoSize = true;
            check.Click += click;
            return check;
        }

        /// <summary>
        /// The Add and Delete buttons of a list field start disabled and run the caller's click
        /// handler.
        /// </summary>
        private System.Windows.Forms.Button ListButton(string textId, EventHandler click)
        {
            System.Windows.Forms.Button button = new System.Windows.Forms.Button();
            button.Text = Language.Instance.getStringForId(textId);
            button.Enabled = false;
            button.AutoSize = true;
            button.Click += click;
            return button;
        }

        /// <summary>A field of ASCII characters, at most maxLength of them.</summary>
        private pelvavio.Windows.Forms.TextBox Ascii(int maxLength)
        {
            pelvavio.Windows.Forms.TextBox box = new pelvavio.Windows.Forms.TextBox();
            box.MaxLength = maxLength;
            box.Width = 220;
            // Every text field shares Ascii_TextChanged, so one handler sees the edits to all of
            // them.
            box.TextChanged += new EventHandler(Ascii_TextChanged);
            return box;
        }

        /// <summary>
        /// Stacks a line holding the combo, Add and Delete above the list box, all in one
        /// auto-sized panel that the caller then hands to Row as the field's value control.
        /// </summary>
        private static Control List(Control combo, Control add, Control delete, Control list)
        {
            FlowLayoutPanel panel = new FlowLayoutPanel();
            panel.AutoSize = true;
            panel.FlowDirection = FlowDirection.TopDown;
            FlowLayoutPanel line = new FlowLayoutPanel();
            line.AutoSize = true;
            line.Controls.AddRange(new[] { combo, add, delete });
            panel.Controls.AddRange(new[] { line, list });
            return panel;
        }

        /// <summary>A field's row: its checkbox, its label and the control holding its value.</summary>
        private pelvavio.Windows.Forms.CheckBox Row(string id, out pelvavio.Windows.Forms.Label label, Control value)
        {
            // All row checkboxes share _metaCheckbox_Click. The fixed widths of 20 and 120 line
            // the value controls up in one column.
            pelvavio.Windows.Forms.CheckBox check = new pelvavio.Windows.Forms.CheckBox();
            check.Width = 20;
            check.Click += new EventHandler(_metaCheckbox_Click);
            label = new pelvavio.Windows.Forms.Label();
            label.Text = Language.Instance.getStringForId("@Application.MetaData." + id);
            label.Width = 120;
            FlowLayoutPanel row = new FlowLayoutPanel();
            row.AutoSize = true;
            row.WrapContents = false;
            // The 16-pixel left margin indents each row under its header checkbox.
            row.Margin = new Padding(16, 0, 0, 0);
            row.Controls.AddRange(new[] { check, label, value });
            // The row is appended at once, so rows appear in call order, after whatever header the
            // caller added last.
            _page.Controls.Add(row);
            return check;
        }

        /// <summary>What a field's control holds, as text: lists one item a line.</summary>
        private static string ValueOf(Control control)
        {
            // Lists become one item per line: the items sky and sea give sky, a newline, then sea;
            // an empty list gives an empty string.
            if (control is System.Windows.Forms.ListBox)
            {
                List<string> items = new List<string>();
                foreach (object item in ((System.Windows.Forms.ListBox)control).Items)
                    items.Add(item.ToString());
                return string.Join("\n", items.ToArray());
            }
            // The rating is written as decimal text in the current culture, for example 3, and
            // SetValue reads it back with decimal.Parse in the same culture.
            if (control is NumericUpDown)
                return ((NumericUpDown)control).Value.ToString();
            // Text fields and combos store their Text unchanged.
            return control.Text;
        }

        /// <summary>
        /// Inverse of ValueOf. An empty string sets the rating to 0. Any other text goes through
        /// decimal.Parse, which throws on text that is not a number, and a number outside the
        /// control's 0 to 5 range is refused with ArgumentOutOfRangeException.
        /// </summary>
        private static void SetValue(Control control, string value)
        {
            // Splitting on newlines with RemoveEmptyEntries undoes ValueOf's join: an empty string
            // clears the list, and blank lines never become items.
            if (control is System.Windows.Forms.ListBox)
            {
                ((System.Windows.Forms.ListBox)control).Items.Clear();
                ((System.Windows.Forms.ListBox)control).Items.AddRange(value.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
            }
            else if (control is NumericUpDown)
                ((NumericUpDown)control).Value = value == "" ? 0 : decimal.Parse(value);
            else
                control.Text = value;
        }

        /// <summary>Shows the values and checkboxes kept last time.</summary>
        internal void LoadValues()
        {
            // Slot 0 casts to TagsLabel, so the first pass reads
            // Preferences.MetaData.TagsLabel.Use and Preferences.MetaData.TagsLabel.
            Stickinator settings = Stickinator.getInstance();
            for (int i = 0; i < _metaCheckboxes.Count; i++)
            {
                MetaDataSetIds id = (MetaDataSetIds)i;
                // Only the exact text True, which bool.ToString writes in SaveValues, checks the
                // box; any other text leaves it unchecked.
                _metaCheckboxes[i].Checked = settings.GetValue(KEY + id + ".Use") == "True";
                SetValue(_metaValueControl[i], settings.GetValue(KEY + id));
            }
            // The headers are set from their groups only after every field checkbox is loaded, and
            // CheckMainCheckBox runs last, after all the headers.
            CheckParentCheckBox(_cbTagsHeader, s_TagsIds);
            CheckParentCheckBox(_cbDescriptionHeader, s_DescriptionIds);
            CheckParentCheckBox(_cbContactHeader, s_ContactIds);
            CheckParentCheckBox(_cbContentHeader, s_ContentIds);
            CheckParentCheckBox(_cbOriginHeader, s_OriginIds);
            CheckParentCheckBox(_cbCategorriesHeader, s_CategoriesIds);
            CheckMainCheckBox();
        }

        /// <summary>Keeps the values; refused (false) while the date is not valid.</summary>
        internal bool SaveValues()
        {
            // The date check comes before any write, so a refused save leaves every stored value
            // as it was rather than half updated.
            if (!IsDateValid)
                return false;
            Stickinator settings = Stickinator.getInstance();
            for (int i = 0; i < _metaCheckboxes.Count; i++)
            {
                MetaDataSetIds id = (MetaDataSetIds)i;
                // Each field stores two keys: its checkbox as True or False, and its value as the
                // text from ValueOf.
                settings.SetValue(KEY + id + ".Use", _metaCheckboxes[i].Checked.ToString());
                settings.SetValue(KEY + id, ValueOf(_metaValueControl[i]));
            }
            return true;
        }
    }
}

/*
 * Shows a fixed-size dialog, laid out by absolute coordinates, that lists a chain's filters as
 * check boxes and reads a name and a folder. Its properties then give the caller what saving
 * needs: the folder ending in a separator, the file name with ".xml", a subfolder name when
 * exactly one filter is ticked, and a new chain holding copies of the ticked filters.
 * SetupFilterChain must run before the properties that read check marks, because they index into
 * the array it stores.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Languages;
using pelvavio.Editlist;
using pelvavio.Interface;

namespace pelvavio.Controller.Batch
{
    /// <summary>
    /// Asks which filters of a chain to save (the given edit-list entry ticked), the name to
    /// save them as and the folder.
    /// </summary>
    class FilterChainSaveDialog : pelvavio.Windows.Forms.Form
    {
        public const string EXTENSION = ".xml";

        private CheckedListBox _filters = new CheckedListBox();
        private TextBox _name = new TextBox();
        private TextBox _destination = new TextBox();
        /// <summary>
        /// Empty until SetupFilterChain runs; list item i corresponds to _chain[i].
        /// </summary>
        private Filter[] _chain = new Filter[0];

        public FilterChainSaveDialog()
        {
            _filters.Location = new Point(12, 12);
            _filters.Size = new Size(296, 110);
            _filters.CheckOnClick = true;
            _filters.Name = "Filters";
            _name.Location = new Point(110, 130);
            _name.Width = 198;
            _name.Name = "SaveAs";
            _destination.Location = new Point(110, 158);
            _destination.Width = 170;
            _destination.Name = "Destination";
            Text = Language.Instance.getStringForId("@Application.Settings.SaveTitle");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 226);
            Button browse = new Button();
            browse.Text = "...";
            browse.Location = new Point(284, 157);
            browse.Size = new Size(24, 22);
            browse.Click += new EventHandler(browse_Click);
            Button ok = new Button();
            ok.Text = Language.Instance.getStringForId("@Application.Generic.OK");
            // The buttons close the dialog through their DialogResult, and AcceptButton and
            // CancelButton bind them to Enter and Escape.
            ok.DialogResult = DialogResult.OK;
            ok.Location = new Point(152, 192);
            Button cancel = new Button();
            cancel.Text = Language.Instance.getStringForId("@Application.Generic.Cancel");
            cancel.DialogResult = DialogResult.Cancel;
            cancel.Location = new Point(234, 192);
            Label saveAs = new Label();
            saveAs.Text = Language.Instance.getStringForId("@Application.Settings.SaveAs");
            saveAs.Location = new Point(12, 133);
            saveAs.AutoSize = true;
            Label folder = new Label();
            folder.Text = Language.Instance.getStringForId("@Application.Settings.Folder");
            folder.Location = new Point(12, 161);
            folder.AutoSize = true;
            Controls.AddRange(new Control[] { _filters, _name, _destination, browse, ok, cancel, saveAs, folder });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private void browse_Click(object sender, EventArgs e)
        {
            StandardFunctions.BrowseForFileOrDirectory(_destination, false, _destination.Text);
        }

        /// <summary>Lists the chain's filters; the entry's filter is ticked.</summary>
        public void SetupFilterChain(FilterChain chain, IEditListComponentWrapper entry)
        {
            _chain = chain.getFilters();
            _filters.Items.Clear();
            foreach (Filter filter in _chain)
            {
                // Only the filter that the entry wraps is ticked; an entry that is not a filter
                // wrapper leaves every filter unticked.
                EditListModelFilterWrapper model = entry as EditListModelFilterWrapper;
                _filters.Items.Add(filter.getName(), model != null && model.Filter == filter);
            }
        }

        /// <summary>The folder, with a separator at its end; unset, the settings folder of the user.</summary>
        public string Destination
        {
            // Trailing slashes are trimmed and one platform separator is appended, so "C:\Sets//"
            // and "C:\Sets" both give "C:\Sets\" on Windows.
            get { return _destination.Text.TrimEnd('\\', '/') + Path.DirectorySeparatorChar; }
            set
            {
                // An empty value falls back to the pelvavio\Settings folder under the user's
                // application data.
                _destination.Text = value != "" ? value
                    : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "pelvavio", "Settings");
            }
        }

        /// <summary>The name typed, "" when none.</summary>
        public string SaveSettingsAs
        {
            // Surrounding spaces are trimmed, so "  portrait " gives "portrait" and FileName gives
            // "portrait.xml".
            get { return _name.Text.Trim(); }
            set { _name.Text = value; }
        }

        public string FileName
        {
            // With no name typed this is just ".xml".
            get { return SaveSettingsAs + EXTENSION; }
        }

        /// <summary>The filter's name when exactly one is chosen (its subfolder), else "".</summary>
        public string SingleFilterName
        {
            // Ticking only the item at index 2 gives _chain[2]'s name; ticking none or two gives
            // "".
            get { return _filters.CheckedIndices.Count == 1 ? _chain[_filters.CheckedIndices[0]].getName() : ""; }
        }

        /// <summary>A new chain with copies of the chosen filters.</summary>
        public FilterChain ResultFilterChain
        {
            get
            {
                // Builds a new chain from the application's engine, so the source chain is left
                // unchanged.
                FilterChain result = ApplicationManager.getInstance().getEngine().createFilterChain(false);
                foreach (int i in _filters.CheckedIndices)
                    result.addFilter(EditList.EditListController.Copy(_chain[i]));
                return result;
            }
        }

        public static string FullFileName(string destination, string subfolder, string fileName)
        {
            // An empty subfolder puts the file directly in destination; otherwise the file goes
            // under destination joined with subfolder.
            return IO.IOHelper.JoinPath(subfolder == "" ? destination : IO.IOHelper.JoinPath(destination, subfolder), fileName);
        }
    }
}

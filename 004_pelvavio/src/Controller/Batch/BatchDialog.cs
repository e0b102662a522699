using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Languages;

namespace pelvavio.Controller.Batch
{
    /// <summary>
    /// File > Batch...: the source folder (and subfolders), a settings file, the destination,
    /// the renaming and the format; Start runs the batch, showing each job's state and the log,
    /// Cancel stops it.
    /// </summary>
    class BatchDialog : pelvavio.Windows.Forms.Form
    {
        private TextBox _source = new TextBox { Name = "Source", Width = 260 };
        private System.Windows.Forms.CheckBox _subfolders = new System.Windows.Forms.CheckBox { Name = "Subfolders", AutoSize = true };
        private ComboBox _settings = new ComboBox { Name = "Settings", Width = 290, DropDownStyle = ComboBoxStyle.DropDownList };
        private TextBox _destination = new TextBox { Name = "Destination", Width = 260 };
        private System.Windows.Forms.CheckBox _rename = new System.Windows.Forms.CheckBox { Name = "Rename", AutoSize = true };
        private TextBox _prefix = new TextBox { Name = "Prefix", Width = 80 };
        private ComboBox _connector = new ComboBox { Name = "Connector", Width = 60, DropDownStyle = ComboBoxStyle.DropDownList };
        private ComboBox _mid = new ComboBox { Name = "Mid", Width = 100, DropDownStyle = ComboBoxStyle.DropDownList };
        private NumericUpDown _start = new NumericUpDown { Name = "StartNumber", Width = 60, Maximum = 999999 };
        private NumericUpDown _length = new NumericUpDown { Name = "NumberLength", Width = 40, Maximum = 9, Value = 3 };
        private TextBox _suffix = new TextBox { Name = "Suffix", Width = 80 };
        private ComboBox _format = new ComboBox { Name = "Format", Width = 100, DropDownStyle = ComboBoxStyle.DropDownList };
        private pelvavio.Windows.Forms.CheckBox _longNames = new pelvavio.Windows.Forms.CheckBox { Name = "LongNames", AutoSize = true };
        private ListView _jobs = new ListView { Name = "Jobs", View = View.Details, Size = new Size(560, 120) };
        private ListBox _log = new ListBox { Name = "Log", Size = new Size(560, 90) };
        private BatchProcessor _processor;

        public BatchDialog()
        {
            Text = Language.Instance.getStringForId("@Application.Batch.Title");
            ClientSize = new Size(584, 470);
            StartPosition = FormStartPosition.CenterParent;
            _subfolders.Text = Language.Instance.getStringForId("@Application.Batch.Subfolders");
            _rename.Text = Language.Instance.getStringForId("@Application.Batch.Rename");
            _longNames.Text = Language.Instance.getStringForId("@Application.Batch.LongNames");
            _settings.Items.Add(Language.Instance.getStringForId("@Application.Batch.None"));
            foreach (Stickinator.BatchSettings setting in Stickinator.getInstance().BatchSetting.Where(b => b.Enabled))
                _settings.Items.Add(setting.Value);
            _settings.SelectedIndex = 0;
            _connector.Items.AddRange(new object[] { "_", "-", "' '", "" });
            _connector.SelectedIndex = 0;
            _mid.Items.AddRange(new object[] { Language.Instance.getStringForId("@Application.Batch.Number"),
                Language.Instance.getStringForId("@Application.Batch.Date"), Language.Instance.getStringForId("@Application.Batch.DateTime") });
            _mid.SelectedIndex = 0;
            _format.Items.Add(Language.Instance.getStringForId("@Application.Batch.KeepFormat"));
            _format.Items.AddRange(FileFormat.Writable);
            _format.SelectedIndex = 0;
            _jobs.Columns.Add(Language.Instance.getStringForId("@Application.Batch.Source"), 420);
            _jobs.Columns.Add("", 120);

            FlowLayoutPanel rows = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, Padding = new Padding(8) };
            rows.Controls.Add(Row("@Application.Batch.SourceFolder", _source, Browse(_source), _subfolders));
            rows.Controls.Add(Row("@Application.Batch.Settings", _settings));
            rows.Controls.Add(Row("@Application.Batch.Destination", _destination, Browse(_destination)));
            rows.Controls.Add(Row("", _rename, _prefix, _connector, _mid, _start, _length, _suffix));
            Button start = new Button { Text = Language.Instance.getStringForId("@Application.Batch.Start"), Name = "Start" };
            start.Click += delegate { Start(); };
            Button cancel = new Button { Text = Language.Instance.getStringForId("@Application.Generic.Cancel"), Name = "Cancel" };
            cancel.Click += delegate { if (_processor != null) _processor.Cancel(); };
            rows.Controls.Add(Row("@Application.Batch.Format", _format, _longNames, start, cancel));
            rows.Controls.Add(_jobs);
            rows.Controls.Add(_log);
            Controls.Add(rows);
        }

        private static FlowLayoutPanel Row(string labelId, params Control[] controls)
        {
            FlowLayoutPanel row = new FlowLayoutPanel { AutoSize = true, WrapContents = false };
            if (labelId != "")
                row.Controls.Add(new Label { Text = Language.Instance.getStringForId(labelId), Width = 90, TextAlign = ContentAlignment.MiddleLeft });
            row.Controls.AddRange(controls);
            return row;
        }

        private static Button Browse(TextBox box)
        {
            Button browse = new Button { Text = "...", Width = 28 };
            browse.Click += delegate { StandardFunctions.BrowseForFileOrDirectory(box, false, box.Text); };
            return browse;
        }

        /// <summary>The batch as the dialog describes it.</summary>
        internal BatchProcess CreateProcess()
        {
            BatchProcess process = new BatchProcess();
            process.SourceDirectory = _source.Text;
            process.IncludeSubdirectories = _subfolders.Checked;
            process.SettingsFile = _settings.SelectedIndex > 0 ? (string)_settings.SelectedItem : "";
            process.DestinationDirectory = _destination.Text;
            process.RenameFiles = _rename.Checked;
            process.FileFormat = _format.SelectedItem as FileFormat;
            RenamingPattern pattern = process.RenameFilePattern;
            pattern.PrefixUse = _prefix.Text == "" ? UseOfString.None : UseOfString.NewName;
            pattern.Prefix = _prefix.Text;
            pattern.PrefixConnector = pattern.DateConnector = pattern.SuffixConnector = (Connector)_connector.SelectedIndex;
            pattern.MidUse = new[] { UniqueMidString.number, UniqueMidString.date, UniqueMidString.dateTime }[_mid.SelectedIndex];
            pattern.StartNumber = (int)_start.Value;
            pattern.NumberLength = (int)_length.Value;
            pattern.SuffixUse = _suffix.Text == "" ? UseOfString.None : UseOfString.NewName;
            pattern.Suffix = _suffix.Text;
            return process;
        }

        private void Start()
        {
            BatchProcess process = CreateProcess();
            System.Collections.Generic.List<BatchJob> jobs = process.CreateJobs();
            _jobs.Items.Clear();
            _log.Items.Clear();
            foreach (BatchJob job in jobs)
                _jobs.Items.Add(new ListViewItem(new[] { job.SourceFilename, job.State }) { Tag = job });
            _processor = new BatchProcessor();
            _processor.JobStateChanged += job => BeginInvoke((Action)delegate
            {
                foreach (ListViewItem item in _jobs.Items)
                    if (item.Tag == job)
                        item.SubItems[1].Text = job.State;
            });
            _processor.Logged += line => BeginInvoke((Action)delegate { _log.Items.Add(line); });
            _processor.Start(process, jobs, _longNames);
        }
    }
}

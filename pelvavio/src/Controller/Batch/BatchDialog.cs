/*
 * Builds the batch dialog in code as stacked rows of labelled controls and turns their values into
 * a BatchProcess through CreateProcess. On Start it creates the jobs, lists each one with its
 * state, and hands them to a new BatchProcessor that runs them on a worker thread. The processor's
 * state and log events arrive off the UI thread and are passed back with BeginInvoke before they
 * touch the list view and the log box. Cancel only sets the current processor's flag; the dialog
 * does not wait for the worker to stop.
 */
using System;
using System.Drawing;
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
        private TextBox _source = new TextBox();
        private System.Windows.Forms.CheckBox _subfolders = new System.Windows.Forms.CheckBox();
        private ComboBox _settings = new ComboBox();
        private TextBox _destination = new TextBox();
        private System.Windows.Forms.CheckBox _rename = new System.Windows.Forms.CheckBox();
        private TextBox _prefix = new TextBox();
        private ComboBox _connector = new ComboBox();
        private ComboBox _mid = new ComboBox();
        private NumericUpDown _start = new NumericUpDown();
        private NumericUpDown _length = new NumericUpDown();
        private TextBox _suffix = new TextBox();
        private ComboBox _format = new ComboBox();
        private pelvavio.Windows.Forms.CheckBox _longNames = new pelvavio.Windows.Forms.CheckBox();
        private ListView _jobs = new ListView();
        private ListBox _log = new ListBox();
        private BatchProcessor _processor;

        public BatchDialog()
        {
            _source.Name = "Source";
            _source.Width = 260;
            _subfolders.Name = "Subfolders";
            _subfolders.AutoSize = true;
            _settings.Name = "Settings";
            _settings.Width = 290;
            _settings.DropDownStyle = ComboBoxStyle.DropDownList;
            _destination.Name = "Destination";
            _destination.Width = 260;
            _rename.Name = "Rename";
            _rename.AutoSize = true;
            _prefix.Name = "Prefix";
            _prefix.Width = 80;
            _connector.Name = "Connector";
            _connector.Width = 60;
            _connector.DropDownStyle = ComboBoxStyle.DropDownList;
            _mid.Name = "Mid";
            _mid.Width = 100;
            _mid.DropDownStyle = ComboBoxStyle.DropDownList;
            _start.Name = "StartNumber";
            _start.Width = 60;
            // The start number ranges up to 999999 and the number length from 0 to 9 digits,
            // starting at 3; the NumericUpDown minimum stays at its default of 0.
            _start.Maximum = 999999;
            _length.Name = "NumberLength";
            _length.Width = 40;
            _length.Maximum = 9;
            _length.Value = 3;
            _suffix.Name = "Suffix";
            _suffix.Width = 80;
            _format.Name = "Format";
            _format.Width = 100;
            _format.DropDownStyle = ComboBoxStyle.DropDownList;
            _longNames.Name = "LongNames";
            _longNames.AutoSize = true;
            _jobs.Name = "Jobs";
            _jobs.View = View.Details;
            _jobs.Size = new Size(560, 120);
            _log.Name = "Log";
            _log.Size = new Size(560, 90);
            // Texts are resolved from Language ids once, here in the constructor.
            Text = Language.Instance.getStringForId("@Application.Batch.Title");
            ClientSize = new Size(584, 470);
            StartPosition = FormStartPosition.CenterParent;
            _subfolders.Text = Language.Instance.getStringForId("@Application.Batch.Subfolders");
            _rename.Text = Language.Instance.getStringForId("@Application.Batch.Rename");
            _longNames.Text = Language.Instance.getStringForId("@Application.Batch.LongNames");
            // Index 0 is the "None" entry, which CreateProcess treats as no settings file. Only
            // the enabled batch settings follow, in their stored order.
            _settings.Items.Add(Language.Instance.getStringForId("@Application.Batch.None"));
            foreach (Stickinator.BatchSettings setting in Stickinator.getInstance().BatchSetting)
                if (setting.Enabled)
                    _settings.Items.Add(setting.Value);
            _settings.SelectedIndex = 0;
            // The order matters: CreateProcess casts the selected index to Connector, so index 0
            // ("_") gives the first Connector value and index 3 (empty) the fourth.
            _connector.Items.AddRange(new object[] { "_", "-", "' '", "" });
            _connector.SelectedIndex = 0;
            // This order must match the UniqueMidString array in CreateProcess: 0 is number, 1 is
            // date, 2 is date and time.
            _mid.Items.AddRange(new object[] { Language.Instance.getStringForId("@Application.Batch.Number"),
                Language.Instance.getStringForId("@Application.Batch.Date"), Language.Instance.getStringForId("@Application.Batch.DateTime") });
            _mid.SelectedIndex = 0;
            // Index 0 is a string, not a FileFormat, so CreateProcess's "as FileFormat" yields
            // null for "keep format"; the writable formats follow it.
            _format.Items.Add(Language.Instance.getStringForId("@Application.Batch.KeepFormat"));
            _format.Items.AddRange(FileFormat.Writable);
            _format.SelectedIndex = 0;
            _jobs.Columns.Add(Language.Instance.getStringForId("@Application.Batch.Source"), 420);
            // The untitled second column holds each job's state; ShowJobState rewrites
            // SubItems[1].
            _jobs.Columns.Add("", 120);

            // The panel flows top-down without wrapping, so each Row sits under the previous one
            // and the job list and log come last.
            FlowLayoutPanel rows = new FlowLayoutPanel();
            rows.Dock = DockStyle.Fill;
            rows.FlowDirection = FlowDirection.TopDown;
            rows.WrapContents = false;
            rows.Padding = new Padding(8);
            // Each Browse call makes a separate button tagged with the box it fills.
            rows.Controls.Add(Row("@Application.Batch.SourceFolder", _source, Browse(_source), _subfolders));
            rows.Controls.Add(Row("@Application.Batch.Settings", _settings));
            rows.Controls.Add(Row("@Application.Batch.Destination", _destination, Browse(_destination)));
            // An empty label id makes Row add no label, so the renaming controls start at the left
            // edge.
            rows.Controls.Add(Row("", _rename, _prefix, _connector, _mid, _start, _length, _suffix));
            Button start = new Button();
            start.Text = Language.Instance.getStringForId("@Application.Batch.Start");
            start.Name = "Start";
            start.Click += new EventHandler(Start_Click);
            Button cancel = new Button();
            cancel.Text = Language.Instance.getStringForId("@Application.Generic.Cancel");
            cancel.Name = "Cancel";
            cancel.Click += new EventHandler(Cancel_Click);
            rows.Controls.Add(Row("@Application.Batch.Format", _format, _longNames, start, cancel));
            rows.Controls.Add(_jobs);
            rows.Controls.Add(_log);
            Controls.Add(rows);
        }

        private void Start_Click(object sender, EventArgs e)
        {
            Start();
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            // Before the first Start there is no processor, so nothing happens. Otherwise only the
            // flag is set, and the worker acts on it at its next step.
            if (_processor != null)
                _processor.Cancel();
        }

        /// <summary>
        /// Returns an auto-sized horizontal panel with a 90-pixel label, left out when labelId is
        /// "", followed by the controls in the order given.
        /// </summary>
        private static FlowLayoutPanel Row(string labelId, params Control[] controls)
        {
            FlowLayoutPanel row = new FlowLayoutPanel();
            row.AutoSize = true;
            row.WrapContents = false;
            if (labelId != "")
            {
                Label label = new Label();
                label.Text = Language.Instance.getStringForId(labelId);
                label.Width = 90;
                label.TextAlign = ContentAlignment.MiddleLeft;
                row.Controls.Add(label);
            }
            row.Controls.AddRange(controls);
            return row;
        }

        private static Button Browse(TextBox box)
        {
            Button browse = new Button();
            browse.Text = "...";
            browse.Width = 28;
            browse.Tag = box;
            browse.Click += new EventHandler(Browse_Click);
            return browse;
        }

        // Each browse button carries the box it fills.
        private static void Browse_Click(object sender, EventArgs e)
        {
            // The Tag set in Browse identifies the TextBox, so one static handler serves both
            // browse buttons.
            TextBox box = (TextBox)((Button)sender).Tag;
            StandardFunctions.BrowseForFileOrDirectory(box, false, box.Text);
        }

        /// <summary>The batch as the dialog describes it.</summary>
        internal BatchProcess CreateProcess()
        {
            BatchProcess process = new BatchProcess();
            process.SourceDirectory = _source.Text;
            process.IncludeSubdirectories = _subfolders.Checked;
            // Index 0 ("None") gives "", which BatchProcessor reads as: use a new empty filter
            // chain instead of loading settings.
            process.SettingsFile = _settings.SelectedIndex > 0 ? (string)_settings.SelectedItem : "";
            process.DestinationDirectory = _destination.Text;
            process.RenameFiles = _rename.Checked;
            process.FileFormat = _format.SelectedItem as FileFormat;
            // The process's own pattern object is changed in place, not replaced.
            RenamingPattern pattern = process.RenameFilePattern;
            // An empty prefix turns the prefix off; any text uses it as the new name part. The
            // suffix below follows the same rule.
            pattern.PrefixUse = _prefix.Text == "" ? UseOfString.None : UseOfString.NewName;
            pattern.Prefix = _prefix.Text;
            // A single connector choice serves all three joins; for example, selecting index 1
            // sets the prefix, date and suffix connectors to the second Connector value.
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
            // Every Start rebuilds the job list from the current settings and clears earlier rows
            // and log lines.
            BatchProcess process = CreateProcess();
            System.Collections.Generic.List<BatchJob> jobs = process.CreateJobs();
            _jobs.Items.Clear();
            _log.Items.Clear();
            foreach (BatchJob job in jobs)
            {
                ListViewItem item = new ListViewItem(new string[] { job.SourceFilename, job.State });
                // The job is kept in Tag so that ShowJobState can find its row by reference.
                item.Tag = job;
                _jobs.Items.Add(item);
            }
            // Each Start makes a new processor with fresh handlers, and _processor points to the
            // latest one, which is the one Cancel reaches.
            _processor = new BatchProcessor();
            _processor.JobStateChanged += new Action<BatchJob>(Processor_JobStateChanged);
            _processor.Logged += new Action<LogContent>(Processor_Logged);
            // The long-names checkbox is passed along, and the processor hands it to every log
            // entry it raises.
            _processor.Start(process, jobs, _longNames);
        }

        // The processor reports on its worker thread; the dialog shows it on its own.
        private void Processor_JobStateChanged(BatchJob job)
        {
            BeginInvoke(new Action<BatchJob>(ShowJobState), job);
        }

        private void ShowJobState(BatchJob job)
        {
            // This is a linear search by reference, so each state change scans all rows.
            foreach (ListViewItem item in _jobs.Items)
                if (item.Tag == job)
                    item.SubItems[1].Text = job.State;
        }

        private void Processor_Logged(LogContent line)
        {
            BeginInvoke(new Action<LogContent>(AddLogLine), line);
        }

        private void AddLogLine(LogContent line)
        {
            // The LogContent object itself is stored; the ListBox shows it through its ToString.
            _log.Items.Add(line);
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using pelvavio.Windows.Forms;

namespace pelvavio.Controller.Batch
{
    public enum UseOfString { None, NewName, OriginalName }

    public enum UniqueMidString { none, number, date, dateTime }

    public enum Connector { underscore = 0, minus = 1, space = 2, none = 3 }

    public enum DateFormat { none, yyyymmdd, yymmdd, mmddyyyy, mmddyy, mmdd }

    public enum TimeFormat { none, hhmmss, hhmm }

    /// <summary>How outputs are named: prefix, a number or the shooting date (and time), suffix, connectors.</summary>
    public class RenamingPattern
    {
        private string _fullFilename = "";

        public UseOfString PrefixUse = UseOfString.None;
        public string Prefix = "";
        public Connector PrefixConnector = Connector.underscore;
        public UniqueMidString MidUse = UniqueMidString.number;
        public int StartNumber;
        public int NumberLength = 1;
        public Connector DateConnector = Connector.underscore;
        public DateFormat DatePattern = DateFormat.yyyymmdd;
        public TimeFormat TimePattern = TimeFormat.hhmmss;
        public UseOfString SuffixUse = UseOfString.None;
        public string Suffix = "";
        public Connector SuffixConnector = Connector.underscore;
        public string Extension = "";

        /// <summary>The file being named; Path and OriginalFilename follow from it.</summary>
        public string FullFilename
        {
            get { return _fullFilename; }
            set { _fullFilename = value; }
        }

        /// <summary>The file's folder with a separator at the end, "" for a bare name.</summary>
        public string Path
        {
            get
            {
                string folder = System.IO.Path.GetDirectoryName(_fullFilename);
                return string.IsNullOrEmpty(folder) ? "" : folder + System.IO.Path.DirectorySeparatorChar;
            }
        }

        public string OriginalFilename
        {
            get { return System.IO.Path.GetFileNameWithoutExtension(_fullFilename); }
        }
    }

    /// <summary>A format outputs can be written in.</summary>
    public class FileFormat
    {
        public readonly string Name;
        public readonly string Extension;

        public FileFormat(string name, string extension)
        {
            Name = name;
            Extension = extension;
        }

        /// <summary>The formats the engine writes.</summary>
        public static readonly FileFormat[] Writable =
        {
            new FileFormat("JPEG", ".jpg"), new FileFormat("TIFF", ".tif"), new FileFormat("PNG", ".png"), new FileFormat("BMP", ".bmp")
        };

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// A batch: the source folder (with its subfolders or not), the settings file applied, the
    /// destination, the renaming and the output format (null keeps each file's own).
    /// </summary>
    public class BatchProcess
    {
        private RenamingPattern _renameFilePattern = new RenamingPattern();

        public string SourceDirectory = "";
        public bool IncludeSubdirectories;
        public string SettingsFile = "";
        public string DestinationDirectory = "";
        public bool RenameFiles;
        public FileFormat FileFormat;

        /// <summary>Never null: setting null keeps a default pattern.</summary>
        public RenamingPattern RenameFilePattern
        {
            get { return _renameFilePattern; }
            set
            {
                if (value == null)
                    value = new RenamingPattern();
                _renameFilePattern = value;
            }
        }

        /// <summary>A job for each loadable file of the source folder (and its subfolders), by name.</summary>
        public List<BatchJob> CreateJobs()
        {
            List<BatchJob> jobs = new List<BatchJob>();
            string[] files = Directory.GetFiles(SourceDirectory, "*", IncludeSubdirectories ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string file in files)
                if (FFMHelper.getInstance().CanLoadFile(System.IO.Path.GetExtension(file)))
                {
                    // Where an earlier run wrote the file: RenamingHelper looks there for a collision.
                    BatchJob job = new BatchJob(file, "");
                    job._outputFilename = IO.IOHelper.JoinPath(DestinationDirectory, IO.IOHelper.ReplaceExtension(IO.IOHelper.FileName(file), RenamingHelper.getExtension(job, FileFormat == null ? null : FileFormat.Extension)));
                    jobs.Add(job);
                }
            return jobs;
        }
    }

    /// <summary>One file of a batch: where it comes from, where it goes, its state.</summary>
    public class BatchJob
    {
        internal string _sourceFilename;
        internal string _outputFilename;
        internal bool _immediatelyProcess = true;
        internal bool _onlyConvertFiles;
        internal bool _waitForUserInputWithSave;
        public string State = JobStateFlag.waiting;

        public BatchJob(string sourceFilename, string outputFilename)
        {
            _sourceFilename = sourceFilename;
            _outputFilename = outputFilename;
        }

        public string SourceFilename
        {
            get { return _sourceFilename; }
        }
    }

    /// <summary>A line of the batch log.</summary>
    public abstract class LogContent
    {
        protected DateTime _time;
        protected string _sourceName;
        protected string _destName;
        protected string _action;
        protected CheckBox _showLongFilename;
    }
}

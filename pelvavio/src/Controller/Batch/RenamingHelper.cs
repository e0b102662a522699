/*
 * Builds the output path for each batch job from a renaming pattern, the source file and the batch
 * settings. The public UpdateOutputFilename resolves the target extension with getExtension, then
 * the private overload picks the directory, chooses or replaces the pattern and searches for a
 * name that doesn't exist yet. GetOutputFilename turns a pattern into a full path through
 * RenameFile, which calls GenerateFileName to join prefix, counter or date, suffix and extension.
 * The collision search changes the pattern's StartNumber and NumberLength, so the pattern object
 * carries counter state between calls.
 */
namespace pelvavio.Controller.Batch
{
    using System;
    using System.IO;
    using System.Text;

    internal class RenamingHelper
    {
        private RenamingHelper()
        {
        }

        internal static string RenameFile(RenamingPattern pattern, string fullFilename, bool addPathToOutput, bool addCounterForDateTime)
        {
            string path = "";
            // FullFilename has to be set before GenerateFileName runs, because the date lookup
            // reads the picture at this path. An empty name is replaced by the localized
            // placeholder text.
            pattern.FullFilename = (fullFilename != "") ? fullFilename : Languages.Language.Instance.getStringForId("@Application.Batch.OriginalName");
            if (addPathToOutput)
            {
                path = pattern.Path;
            }
            // The path is joined to the name without adding a separator.
            return String.Format("{0}{1}", path, GenerateFileName(pattern, addCounterForDateTime));
        }

        /// <summary>
        /// Joins the parts in a fixed order: prefix, connector, counter or date, suffix connector,
        /// suffix, extension. Example: a NewName prefix "img", a connector of value 0, MidUse
        /// number, StartNumber 7, NumberLength 3, no suffix and extension "*.jpg" give
        /// "img_007.jpg".
        /// </summary>
        private static string GenerateFileName(RenamingPattern filenamePattern, bool addCounterForDateTime)
        {
            StringBuilder filenamestr = new StringBuilder();
            if (filenamePattern.PrefixUse == UseOfString.NewName)
            {
                filenamestr.Append(filenamePattern.Prefix);
            }
            else if (filenamePattern.PrefixUse == UseOfString.OriginalName)
            {
                filenamestr.Append(filenamePattern.OriginalFilename);
            }
            // The prefix connector is written for both NewName and OriginalName, so the connector
            // never starts the name without a prefix.
            if (filenamePattern.PrefixUse != UseOfString.None)
            {
                filenamestr.Append(ConnectorToString(filenamePattern.PrefixConnector));
            }

            if (filenamePattern.MidUse == UniqueMidString.number)
            {
                filenamestr.Append(ProduceNumberstring(filenamePattern.StartNumber, filenamePattern.NumberLength));
            }
            else if (filenamePattern.MidUse != UniqueMidString.none)
            {
                filenamestr.Append(DateTimeFormatToString(filenamePattern));
                // A date mid part always gets a counter. Any other non-number mid part, such as
                // dateTime, gets one only when StartNumber is non-zero or the caller asks for it.
                // The first collision retry in UpdateOutputFilename relies on this to add "_1" to
                // a date-time name.
                if (filenamePattern.MidUse == UniqueMidString.date ||
                    filenamePattern.StartNumber != 0 || addCounterForDateTime)
                {
                    // A forced counter or a date-time value is separated by "_", because
                    // DateConnector already sits between the date and the time.
                    if (addCounterForDateTime || filenamePattern.MidUse == UniqueMidString.dateTime)
                    {
                        filenamestr.Append("_");
                    }
                    else
                    {
                        filenamestr.Append(ConnectorToString(filenamePattern.DateConnector));
                    }
                    filenamestr.Append(ProduceNumberstring(filenamePattern.StartNumber, filenamePattern.NumberLength));
                }
            }
            if (filenamePattern.SuffixUse != UseOfString.None)
            {
                filenamestr.Append(ConnectorToString(filenamePattern.SuffixConnector));
            }
            if (filenamePattern.SuffixUse == UseOfString.NewName)
            {
                filenamestr.Append(filenamePattern.Suffix);
            }
            else if (filenamePattern.SuffixUse == UseOfString.OriginalName)
            {
                filenamestr.Append(filenamePattern.OriginalFilename);
            }
            // A leading "*" is dropped, so "*.jpg" and ".jpg" both give ".jpg".
            if (filenamePattern.Extension.StartsWith("*"))
            {
                filenamestr.Append(filenamePattern.Extension.Substring(1));
            }
            else
            {
                filenamestr.Append(filenamePattern.Extension);
            }
            return filenamestr.ToString();
        }

        /// <summary>
        /// Left-pads startNumber with zeros to at least length digits, never truncating. Example:
        /// (7, 3) gives "007" and (1234, 2) gives "1234". A length of zero gives an empty string,
        /// which leaves the counter out of the name.
        /// </summary>
        internal static string ProduceNumberstring(int startNumber, int length)
        {
            if (length == 0)
                return "";

            string number = startNumber.ToString();
            StringBuilder zeros = new StringBuilder();

            // The loop counts the existing digits as well as the zeros added so far, so it adds
            // exactly the missing width.
            while (length > (number.Length + zeros.Length))
                zeros.Append("0");

            return zeros + startNumber.ToString();
        }

        private static string ConnectorToString(Connector value)
        {
            // The connector's integer value indexes this table: 0 "_", 1 "-", 2 a space, 3
            // nothing.
            string[] c = new string[]{"_", "-", " ", ""};
            return c[(int) value];
        }
        /// <summary>
        /// Takes the date from the picture's embedded date and time when all six parts are valid,
        /// otherwise from the file's creation time. If the engine fails, a fixed date and time is
        /// used instead.
        /// </summary>
        private static string DateTimeFormatToString(RenamingPattern filenamePattern)
        {
            DateTime dt;
            try
            {
                Interface.Engine engine = pelvavio.Controller.ApplicationManager.getInstance().getEngine();
                Interface.Picture picture = engine.createPicture(filenamePattern.FullFilename);
                int second; int minute; int hour; int year; int month; int day;
                // -1 marks each part as unread, so a failed or partial read goes to the fallback.
                second = minute = hour = year = month = day = -1;
                try
                {
                    picture.getDateTime(out year, out month, out day,
                        out hour, out minute, out second);
                }
                catch (Interface.EngineException)
                {
                }
                // The picture is released before the parts are checked, whether or not getDateTime
                // threw.
                picture.erase();
                // Day, month and year must be positive, while hour, minute and second may be zero.
                if (second >= 0 && minute >= 0 && hour >= 0 && day > 0 && month > 0 && year > 0)
                {
                    dt = new DateTime(year, month, day, hour, minute, second);
                }
                else
                {
                    FileInfo info = new FileInfo(filenamePattern.FullFilename);
                    dt = info.CreationTime;
                }
            }
            catch (Interface.EngineException)
            {
                // An engine failure while creating or releasing the picture lands here, including
                // the case where the creation-time fallback is never reached.
                dt = new DateTime(2004, 3, 23, 2, 44, 17);
            }
            string dtValue = "";
            switch (filenamePattern.DatePattern)
            {
                case DateFormat.yyyymmdd:
                    dtValue = dt.Year.ToString() + ProduceNumberstring(dt.Month, 2) + ProduceNumberstring(dt.Day, 2);
                    break;
                // DateFormat.none is formatted like yymmdd. Substring(2) keeps the last two digits
                // of a four-digit year. Month and day are always padded to two digits, so 3
                // becomes "03".
                case DateFormat.yymmdd:
                case DateFormat.none:
                    dtValue = dt.Year.ToString().Substring(2) + ProduceNumberstring(dt.Month, 2) + ProduceNumberstring(dt.Day, 2);
                    break;
                case DateFormat.mmddyyyy:
                    dtValue = ProduceNumberstring(dt.Month, 2) + ProduceNumberstring(dt.Day, 2) + dt.Year;
                    break;
                case DateFormat.mmddyy:
                    dtValue = ProduceNumberstring(dt.Month, 2) + ProduceNumberstring(dt.Day, 2) + dt.Year.ToString().Substring(2);
                    break;
                case DateFormat.mmdd:
                    dtValue = ProduceNumberstring(dt.Month, 2) + ProduceNumberstring(dt.Day, 2);
                    break;
            }
            // Only a dateTime mid part gets the time, joined to the date by DateConnector.
            // TimeFormat.none is formatted like hhmmss.
            if (filenamePattern.MidUse == UniqueMidString.dateTime)
            {
                dtValue += ConnectorToString(filenamePattern.DateConnector);
                switch (filenamePattern.TimePattern)
                {
                    case TimeFormat.hhmmss:
                    case TimeFormat.none:
                        dtValue +=
                            ProduceNumberstring(dt.Hour, 2) +
                            ProduceNumberstring(dt.Minute, 2) +
                            ProduceNumberstring(dt.Second, 2);
                        break;
                    case TimeFormat.hhmm:
                        dtValue +=
                            ProduceNumberstring(dt.Hour, 2) +
                            ProduceNumberstring(dt.Minute, 2);
                        break;
                }
            }
            return dtValue;
        }

        /// <summary>
        /// Returns the requested extension, or the source's upper-cased extension when none is
        /// given. For .CR2 and .NRW sources, a request for exactly ".NEF" is replaced by the source
        /// extension.
        /// </summary>
        internal static string getExtension(BatchJob job, string extension)
        {
            string SourceExtension = pelvavio.IO.IOHelper.GetExtension(job._sourceFilename).ToUpper();
            string Extension = (extension != null) ? extension : SourceExtension;
            if (SourceExtension == ".CR2" || SourceExtension == ".NRW")
            {
                if (Extension == ".NEF")
                    Extension = SourceExtension;
            }
            return Extension;
        }

        internal static void UpdateOutputFilename(BatchJob job, BatchProcess setting)
        {
            // A null FileFormat means the source extension is kept.
            string Extension = 
                getExtension(job, setting.FileFormat != null ? 
                    setting.FileFormat.Extension : null);
            UpdateOutputFilename(job, setting.RenameFilePattern, Extension, 
                setting.DestinationDirectory, setting.SourceDirectory, 
                setting.RenameFiles, setting.IncludeSubdirectories);
        }

        /// <summary>
        /// Sets job._outputFilename. A source path that is too long is copied unchanged, and
        /// otherwise a pattern is chosen and numbered until the name is free.
        /// </summary>
        private static void UpdateOutputFilename(BatchJob job, 
            RenamingPattern renamingPattern, string extension, 
            string destinationDir, string sourceDir, bool renameFile, bool includeSubDir)
        {
            FileInfo sourceInfo = null;
            try
            {
                sourceInfo = new FileInfo(job._sourceFilename);
            }
            catch (PathTooLongException)
            {
                job._outputFilename = job._sourceFilename;
                return;
            }

            if (includeSubDir)
            {
                string fn = job._sourceFilename;
                int sourcePathLength = sourceDir.Length;
                // This is the part of the source path between sourceDir and the last separator
                // (a backslash on Windows). Example: sourceDir "C:\in" and "C:\in\a\b.jpg" give
                // "\a". The code assumes sourceDir is a prefix of the file path.
                int length = fn.LastIndexOf(Path.DirectorySeparatorChar) - sourcePathLength;
                if (length > 0)
                {
                    string path = fn.Substring(sourcePathLength, length);
                    if (path != "")
                    {
                        destinationDir = IO.IOHelper.JoinPath(destinationDir, path);
                    }
                }
            }

            // This only applies to a plain copy into another directory that is processed right
            // away. If the job's current output name already exists there, the job switches to
            // original name + "_" + a counter starting at 1.
            if (sourceInfo.Exists && !renameFile && job._immediatelyProcess)
            {
                if (destinationDir.TrimEnd('\\') != sourceInfo.DirectoryName)
                {
                    // Filecheck: have we already processed them within this batch
                    string fn = IO.IOHelper.JoinPath(destinationDir, IO.IOHelper.FileName(job._outputFilename));
                    try
                    {
                        FileInfo fi = new FileInfo(fn);
                        if (fi.Exists)
                        {
                            renameFile = true;
                            renamingPattern = new RenamingPattern();
                            renamingPattern.StartNumber = 1;
                            renamingPattern.NumberLength = 1;
                            renamingPattern.PrefixUse = UseOfString.OriginalName;
                            renamingPattern.PrefixConnector = Connector.underscore;
                            renamingPattern.SuffixUse = UseOfString.None;
                            renamingPattern.SuffixConnector = Connector.none;
                        }
                    }
                    catch (PathTooLongException)
                    {
                        IO.IOHelper.HandleTooLongFileNameException();
                    }
                }
            }

            // structureChanges means the file keeps its original name with only the extension
            // replaced, unless that name is taken.
            bool structureChanges = false;
            if (!renameFile)
            { // Only copy
                string oldExtension = sourceInfo.Extension;
                // Converting only: the original name is kept, and a default pattern is set up for
                // numbering if a collision happens.
                if (job._onlyConvertFiles)
                {
                    structureChanges = true;
                    renameFile = true;
                    // The free-name search below numbers the original name, so it needs a pattern.
                    if (renamingPattern == null)
                    {
                        renamingPattern = new RenamingPattern();
                        renamingPattern.PrefixUse = UseOfString.OriginalName;
                        renamingPattern.PrefixConnector = Connector.underscore;
                        renamingPattern.SuffixUse = UseOfString.None;
                        renamingPattern.SuffixConnector = Connector.none;
                    }
                }
                else if (String.Compare(oldExtension, extension, true) != 0)
                {
                    renamingPattern = new RenamingPattern();
                    renamingPattern.PrefixUse = UseOfString.OriginalName;
                    renamingPattern.PrefixConnector = Connector.underscore;
                    renamingPattern.SuffixUse = UseOfString.None;
                    renamingPattern.SuffixConnector = Connector.none;
                    renameFile = true;
                }
                else if (destinationDir.TrimEnd('\\') != sourceInfo.DirectoryName)
                {
                    structureChanges = true;
                    renameFile = true;
                    if (renamingPattern == null)
                    {
                        renamingPattern = new RenamingPattern();
                        renamingPattern.PrefixUse = UseOfString.OriginalName;
                        renamingPattern.PrefixConnector = Connector.none;
                        renamingPattern.SuffixUse = UseOfString.None;
                        renamingPattern.SuffixConnector = Connector.none;
                    }
                }

                // The counter starts at 0 with width 1, so a collision retry first produces 1.
                if (renamingPattern != null)
                {
                    renamingPattern.StartNumber = 0;
                    renamingPattern.NumberLength = 1;
                }
            }
            // This default keeps the source's own extension and is used only when neither flag is
            // set.
            string outputFile = IO.IOHelper.JoinPath(destinationDir,
                IO.IOHelper.FileName(job._sourceFilename));
            if (renameFile || structureChanges)
            {
                if (structureChanges) {
                    outputFile = IO.IOHelper.JoinPath(destinationDir,
                        IO.IOHelper.ReplaceExtension(IO.IOHelper.FileName(job._sourceFilename), extension));
                } else {
                    outputFile = GetOutputFilename(job, renamingPattern, extension, 
                        destinationDir, sourceDir, renameFile, includeSubDir);
                }
                bool firstIncrease = true;
                try
                {
                    FileInfo outInfo = new FileInfo(outputFile);
                    // Each collision raises StartNumber and builds the name again from the
                    // pattern. This happens even when structureChanges built the first name
                    // without the pattern.
                    while (outInfo.Exists)
                    {
                        // An empty file whose attributes are exactly Temporary is treated as free
                        // and reused.
                        if (outInfo.Attributes == FileAttributes.Temporary && outInfo.Length == 0)
                        {
                            break;
                        }
                        // For date-time names, the first collision drops any carried counter, so
                        // the first retry appends "_1".
                        if (firstIncrease && renamingPattern.MidUse == UniqueMidString.dateTime)
                        {
                            firstIncrease = false;
                            renamingPattern.NumberLength = 1;
                            renamingPattern.StartNumber = 0;
                        }
                        renamingPattern.StartNumber++;
                        outputFile = GetOutputFilename(job, renamingPattern, extension,
                            destinationDir, sourceDir, renameFile, includeSubDir);
                        // Stops when the new name is both the one just checked and the source
                        // itself, because it would never change.
                        if (outputFile == outInfo.FullName && outputFile == job._sourceFilename)
                        {
                            break;
                        }
                        outInfo = new FileInfo(outputFile);
                    }
                    // Resets the date-time counter so the next job starts without a counter
                    // suffix.
                    if (renamingPattern.MidUse == UniqueMidString.dateTime)
                    {
                        renamingPattern.StartNumber = 0;
                    }
                }
                catch (PathTooLongException)
                {
                    IO.IOHelper.HandleTooLongFileNameException();
                }
            }
            job._outputFilename = outputFile;
        }

        /// <summary>
        /// A job that waits for user input with save keeps its source path unchanged. Otherwise the
        /// name is placed in the destination directory, and its extension is always replaced by the
        /// given one.
        /// </summary>
        private static string GetOutputFilename(BatchJob job, RenamingPattern renamingpattern, string extension,
            string destinationDirectory, string sourceDir, bool renameFile, bool includeSubDirs)
        {
            string outputname = job._sourceFilename;
            if (!job._waitForUserInputWithSave)
            {
                if (renameFile)
                {
                    // If the job's current output file already exists, RenameFile is told to add a
                    // counter after a date mid part.
                    outputname = IO.IOHelper.JoinPath(destinationDirectory, RenameFile(renamingpattern, job._sourceFilename, false, System.IO.File.Exists(job._outputFilename)));
                }
                else
                {
                    outputname = IO.IOHelper.JoinPath(destinationDirectory, IO.IOHelper.FileName(job._sourceFilename));
                }
                outputname = IO.IOHelper.ReplaceExtension(outputname, extension);
            }
            return outputname;
        }
    }
}

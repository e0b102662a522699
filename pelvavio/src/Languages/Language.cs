using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Languages
{
    /// <summary>
    /// The program's strings by id, read from the English string table that ships inside the
    /// exe (one "id=text" line each), and the culture's number formats.
    /// </summary>
    public class Language
    {
        private static Language s_instance;
        private Dictionary<string, string> _strings = new Dictionary<string, string>();

        private Language()
        {
            using (Stream stream = typeof(Language).Assembly.GetManifestResourceStream("Languages.English.txt"))
            using (StreamReader reader = new StreamReader(stream))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    int equals = line.IndexOf('=');
                    if (equals > 0)
                        _strings[line.Substring(0, equals)] = line.Substring(equals + 1);
                }
            }
        }

        public static Language Instance
        {
            get
            {
                if (s_instance == null)
                    s_instance = new Language();
                return s_instance;
            }
        }

        /// <summary>An unknown id is shown as itself, so a missing entry is seen, not hidden.</summary>
        public string getStringForId(string id)
        {
            string text;
            return _strings.TryGetValue(id, out text) ? text : id;
        }

        public string getStringForId(string id, string arg)
        {
            return string.Format(getStringForId(id), arg);
        }

        public bool IsAsianLanguage
        {
            get
            {
                string language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
                return language == "ja" || language == "zh" || language == "ko";
            }
        }

        public bool IsImperial
        {
            get { return !RegionInfo.CurrentRegion.IsMetric; }
        }

        public static string NumberDecimalSeparator
        {
            get { return CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator; }
        }

        public static double StringToDoubleCurrentCulture(string val)
        {
            return double.Parse(val, CultureInfo.CurrentCulture);
        }

        public static string DoubleToStringCurrentCulture(double val, string accuracy)
        {
            return val.ToString(accuracy, CultureInfo.CurrentCulture);
        }

        /// <summary>Takes either a point or a comma as the decimal separator.</summary>
        public static double StringToDoubleGeneric(string val)
        {
            return double.Parse(val.Replace(',', '.'), CultureInfo.InvariantCulture);
        }
    }
}

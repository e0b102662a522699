namespace pelvavio.GUIBase.Helper
{
    /// <summary>
    /// Strings and number formats for the controls of pelvavio.Windows.Forms. Main sets Instance
    /// to a LanguageAdapter before any dialog is built.
    /// </summary>
    public abstract class Language
    {
        public static Language Instance;

        public abstract string getStringForId(string id);

        public abstract double StringToDoubleCurrentCulture(string val);

        public abstract string DoubleToStringCurrentCulture(double val, string accuracy);

        public abstract bool IsAsianLanguage { get; }

        public abstract string NumberDecimalSeparator { get; }
    }
}

/*
 * Adapts the GUI helper library's abstract Language to Languages.Language by forwarding each
 * member: string and Asian-language lookups go through its Instance, and number conversion and the
 * decimal separator through its static members. Main installs one as the helper's Instance before
 * any window is built.
 */
namespace pelvavio
{
    internal class LanguageAdapter : pelvavio.GUIBase.Helper.Language
    {
        public override string getStringForId(string id)
        {
            return Languages.Language.Instance.getStringForId(id);
        }

        public override double StringToDoubleCurrentCulture(string val)
        {
            return Languages.Language.StringToDoubleCurrentCulture(val);
        }

        public override string DoubleToStringCurrentCulture(double val, string accuracy)
        {
            return Languages.Language.DoubleToStringCurrentCulture(val, accuracy);
        }

        public override bool IsAsianLanguage
        {
            get { return Languages.Language.Instance.IsAsianLanguage; }
        }

        public override string NumberDecimalSeparator
        {
            get { return Languages.Language.NumberDecimalSeparator; }
        }
    }
}

using System.Drawing;

namespace pelvavio.Controller.Printing
{
    /// <summary>A print size: its name's string id, its size in inches (width x height) and its id.</summary>
    internal class PrintFormat
    {
        public readonly string NameId;
        public readonly SizeF Inches;
        public readonly int Id;

        public PrintFormat(string nameId, SizeF inches, int id)
        {
            NameId = nameId;
            Inches = inches;
            Id = id;
        }

        public override string ToString()
        {
            return Languages.Language.Instance.getStringForId(NameId);
        }
    }
}

using System.Windows.Forms;

namespace pelvavio.Cursors
{
    /// <summary>The program's cursors.</summary>
    public class CursorLoader
    {
        private static CursorLoader s_instance = new CursorLoader();

        public static CursorLoader Instance
        {
            get { return s_instance; }
        }

        /// <summary>For placing a point on the photo.</summary>
        public Cursor Point
        {
            get { return System.Windows.Forms.Cursors.Cross; }
        }
    }
}

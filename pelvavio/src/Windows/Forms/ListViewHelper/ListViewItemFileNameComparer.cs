using System;
using System.Windows.Forms;

namespace pelvavio.Windows.Forms.ListViewHelper
{
    public class ListViewItemFileNameComparer : ListViewComparer
    {
        /// <summary>
        /// Orders by name without extension first, then by the full name, then case-insensitively,
        /// so items only compare equal when their names match ignoring case.
        /// </summary>
        public override int compareFiles(ListViewItem x, ListViewItem y)
        {
            string xx = pelvavio.IO.IOHelper.FileNameWithoutExt(x.Text);
            string yy = pelvavio.IO.IOHelper.FileNameWithoutExt(y.Text);

            // Logical compare, so numbers inside names sort by value.
            int compare = pelvavio.Base.StringLogicalComparer.Compare(xx, yy);
            if (compare == 0)
            {
                // ok nasty but get it sorted on full string
                compare = pelvavio.Base.StringLogicalComparer.Compare(x.Text, y.Text);
            }
            if (compare == 0)
            {
                // we still have a problem get it sorted anyway
                // drop back to something we can sort on!!
                return String.Compare(x.Text, y.Text, true);
            }

            return compare;
        }
    }
}

/*
 * Orders two list items by FileExtensionType, letting that value's CompareTo alone decide which
 * item comes first.
 */
using System;
using System.Windows.Forms;

namespace pelvavio.Windows.Forms.ListViewHelper
{
    public class ListViewItemFileTypComparer : ListViewComparer
    {
        public override int compareFiles(ListViewItem x, ListViewItem y)
        {
            return x.FileExtensionType.CompareTo(y.FileExtensionType);
        }
    }
}

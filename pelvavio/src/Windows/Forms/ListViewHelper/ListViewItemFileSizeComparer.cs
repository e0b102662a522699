/*
 * Orders two list items by FileSize, returning the value's own CompareTo result, which is negative
 * when x is smaller than y.
 */
using System;
using System.Windows.Forms;

namespace pelvavio.Windows.Forms.ListViewHelper
{
    public class ListViewItemFileSizeComparer : ListViewComparer
    {
        public override int compareFiles(ListViewItem x, ListViewItem y)
        {
                    
            return x.FileSize.CompareTo(y.FileSize);
        }

    }
}

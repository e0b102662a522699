/*
 * Orders two list items by their LastModified values, so the result's sign comes entirely from
 * that value's own CompareTo.
 */
using System;
using System.Windows.Forms;

namespace pelvavio.Windows.Forms.ListViewHelper
{
    public class ListViewItemFileDateComparer : ListViewComparer
    {
        public override int compareFiles(ListViewItem x, ListViewItem y)
        {
               
            return x.LastModified.CompareTo(y.LastModified);
        }

    }
}

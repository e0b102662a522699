/*
 * Orders two list items by their Versions values, so the sign of that value's CompareTo result
 * decides the order.
 */
using System;
using System.Windows.Forms;

using pelvavio.Base.ImageProperty;

namespace pelvavio.Windows.Forms.ListViewHelper
{
    public class ListViewItemStatusComparer : ListViewComparer
    {
        public override int compareFiles(ListViewItem x, ListViewItem y)
        {
            return x.Versions.CompareTo(y.Versions);
        }
    }
}

/*
 * Orders list items by Label, with a Label of 0 comparing greater than any nonzero label.
 */
using System;
using System.Windows.Forms;

namespace pelvavio.Windows.Forms.ListViewHelper
{
    public class ListViewItemTagComparer : ListViewComparer
    {
        public override int compareFiles(ListViewItem x, ListViewItem y)
        {
                          
            if (x.Label == 0 && y.Label != 0)
            {
                return 1;
            }

            if (x.Label != 0 && y.Label == 0)
            {
                return -1;
            }
                        
            // Reached when both labels are 0 or both are nonzero, so two zero labels tie at 0.
            return x.Label.CompareTo(y.Label);
        }
        
    }
}

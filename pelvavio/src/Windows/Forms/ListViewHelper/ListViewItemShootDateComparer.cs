/*
 * Orders two list items by ShootDate, returning that value's own CompareTo result without any
 * tie-breaking.
 */
using System;
using System.Windows.Forms;

namespace pelvavio.Windows.Forms.ListViewHelper
{
   public class ListViewItemShootDateComparer : ListViewComparer
    {
       public override int compareFiles(ListViewItem x, ListViewItem y)
       {
               
           return x.ShootDate.CompareTo(y.ShootDate);
       }

    }
}

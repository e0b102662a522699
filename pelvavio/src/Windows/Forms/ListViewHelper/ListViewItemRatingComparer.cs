/*
 * Orders list items by Rating, with any item rated Rating.Without comparing greater than any rated
 * one.
 */
using System;
using System.Windows.Forms;

using pelvavio.Base.ImageProperty;

namespace pelvavio.Windows.Forms.ListViewHelper
{
    public class ListViewItemRatingComparer : ListViewComparer
    {
        public override int compareFiles(ListViewItem x, ListViewItem y)
        {

            // For example, an unrated x against a rated y returns 1, while two unrated items reach
            // CompareTo and tie at 0.
            if (x.Rating == Rating.Without && y.Rating != Rating.Without)
            {
                return 1;
            }

            if (x.Rating != Rating.Without && y.Rating == Rating.Without)
            {
                return -1;
            }
              
            return x.Rating.CompareTo(y.Rating);
        }
    }
}

/*
 * Orders two list items by their image properties, handing the whole comparison to
 * StaticHelper.compareImageProperties and returning its result unchanged.
 */
using System.Windows.Forms;
using pelvavio.Base.ImageProperty;

namespace pelvavio.Windows.Forms.ListViewHelper
{
    public class ListViewItemExtraComparer : ListViewComparer
    {
        public override int compareFiles(ListViewItem x, ListViewItem y)
        {
			return pelvavio.Base.StaticHelper.compareImageProperties(x.ImageProperty, y.ImageProperty);
        }
    }
}

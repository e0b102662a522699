using System;
using System.Collections;
using pelvavio.Base.ImageProperty;

namespace pelvavio.Windows.Forms
{
    /// <summary>
    /// A file of the file browser with the values it sorts by; Text is the file name.
    /// </summary>
    public class ListViewItem : System.Windows.Forms.ListViewItem
    {
        public string FullName;
        public ImageProperties ImageProperty;
        public DateTime LastModified;
        public long FileSize;
        public string FileExtensionType = "";
        public Rating Rating = Rating.Without;
        public DateTime ShootDate;
        public int Versions;
        public int Label;

        public ListViewItem(string text) : base(text) { }
    }

    /// <summary>
    /// Receives the characters typed while it has the focus, as shortcuts.
    /// </summary>
    public interface IShortCutReceiver
    {
        void ShortCutKeyPressed(char c);
    }
}

namespace pelvavio.Windows.Forms.ListViewHelper
{
    /// <summary>
    /// One sort order of the file browser's list; the list view sorts with it as its IComparer.
    /// </summary>
    public abstract class ListViewComparer : IComparer
    {
        public abstract int compareFiles(ListViewItem x, ListViewItem y);

        public int Compare(object x, object y)
        {
            return compareFiles((ListViewItem)x, (ListViewItem)y);
        }
    }
}

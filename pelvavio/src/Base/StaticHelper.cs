using pelvavio.Base.ImageProperty;

namespace pelvavio.Base
{
    public static class StaticHelper
    {
        /// <summary>By pixel count, then width; a photo whose properties are unknown comes last.</summary>
        public static int compareImageProperties(ImageProperties x, ImageProperties y)
        {
            if (x == null || y == null)
                return (x == null ? 1 : 0) - (y == null ? 1 : 0);
            int compare = ((long)x.Width * x.Height).CompareTo((long)y.Width * y.Height);
            return compare != 0 ? compare : x.Width.CompareTo(y.Width);
        }
    }

    /// <summary>
    /// Compares names as people read them: runs of digits by their value, so img2 comes before
    /// img10; the rest ignoring case.
    /// </summary>
    public static class StringLogicalComparer
    {
        public static int Compare(string x, string y)
        {
            int i = 0, j = 0;
            while (i < x.Length && j < y.Length)
            {
                if (char.IsDigit(x[i]) && char.IsDigit(y[j]))
                {
                    int iStart = i, jStart = j;
                    while (i < x.Length && char.IsDigit(x[i])) i++;
                    while (j < y.Length && char.IsDigit(y[j])) j++;
                    string a = x.Substring(iStart, i - iStart).TrimStart('0'), b = y.Substring(jStart, j - jStart).TrimStart('0');
                    int compare = a.Length != b.Length ? a.Length.CompareTo(b.Length) : string.CompareOrdinal(a, b);
                    if (compare != 0)
                        return compare;
                }
                else
                {
                    int compare = char.ToUpperInvariant(x[i]).CompareTo(char.ToUpperInvariant(y[j]));
                    if (compare != 0)
                        return compare;
                    i++;
                    j++;
                }
            }
            return (x.Length - i).CompareTo(y.Length - j);
        }
    }
}

using System.IO;

namespace pelvavio.IO
{
    public static class IOHelper
    {
        public static string FileNameWithoutExt(string fileName)
        {
            return Path.GetFileNameWithoutExtension(fileName);
        }
    }
}

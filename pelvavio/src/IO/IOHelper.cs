using System.IO;

namespace pelvavio.IO
{
    public static class IOHelper
    {
        public static string FileNameWithoutExt(string fileName)
        {
            return Path.GetFileNameWithoutExtension(fileName);
        }

        public static string FileName(string path)
        {
            return Path.GetFileName(path);
        }

        /// <summary>The extension with its dot, "" without one.</summary>
        public static string GetExtension(string path)
        {
            return Path.GetExtension(path);
        }

        /// <summary>The folder and the name with one separator between, whatever either brings.</summary>
        public static string JoinPath(string folder, string name)
        {
            return folder.TrimEnd('\\', '/') + Path.DirectorySeparatorChar + name.TrimStart('\\', '/');
        }

        /// <summary>extension with its dot; "" or null removes it.</summary>
        public static string ReplaceExtension(string path, string extension)
        {
            return Path.ChangeExtension(path, string.IsNullOrEmpty(extension) ? null : extension);
        }

        /// <summary>A name too long for the file system is logged; the name stays as it was made.</summary>
        public static void HandleTooLongFileNameException()
        {
            pelvavio.Base.Logger.LogAction("File name too long");
        }
    }
}

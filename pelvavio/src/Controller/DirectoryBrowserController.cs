using System.IO;

namespace pelvavio.Controller
{
    public static class DirectoryBrowserController
    {
        public const int FolderImage = 0;
        public const int DriveImage = 1;

        /// <summary>The folder tree's picture for the path: a drive for a root, else a folder.</summary>
        public static int GetImageIndex(string path)
        {
            return Path.GetPathRoot(path) == path ? DriveImage : FolderImage;
        }
    }
}

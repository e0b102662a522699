using System.Collections.Generic;
using System.Drawing;

namespace pelvavio.Controller
{
    /// <summary>
    /// The file browser's thumbnails, cached by path.
    /// </summary>
    public class FileBrowserController
    {
        public const int ThumbnailSize = 64;
        private static Dictionary<string, Image> s_thumbnails = new Dictionary<string, Image>();

        /// <summary>The cached thumbnail of the photo, made from the engine's picture on first use.</summary>
        public static Image GetThumbnail(string path)
        {
            Image thumbnail;
            if (!s_thumbnails.TryGetValue(path, out thumbnail))
            {
                Interface.Picture picture = ApplicationManager.getInstance().getEngine().createPicture(path);
                thumbnail = new Bitmap(picture.getBitmap(), ThumbnailSize, ThumbnailSize);
                picture.erase();
                s_thumbnails[path] = thumbnail;
            }
            return thumbnail;
        }

        /// <summary>Frees every cached thumbnail, when memory runs out.</summary>
        public static void EmergencyFreeAllThumbnails()
        {
            foreach (Image thumbnail in s_thumbnails.Values)
                thumbnail.Dispose();
            s_thumbnails.Clear();
        }
    }
}

/*
 * Keeps the open photos as tab pages in one TabControl and exposes the last constructed controller
 * through the static Instance. The active photo is read from the selected tab's Tag. Both opening
 * a photo and changing the selection pass it to ActivatePhoto, so the engine's active chain and
 * the main window follow the selected tab.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace pelvavio.Controller
{
    /// <summary>
    /// The open photos, one tab page each; the selected tab is the active photo, whose chain
    /// the engine is told to make active.
    /// </summary>
    public class PhotoController
    {
        private static PhotoController s_instance;
        private TabControl _tabs;
        private List<Photo> _photos = new List<Photo>();

        public static PhotoController Instance
        {
            get { return s_instance; }
        }

        internal PhotoController(TabControl tabs)
        {
            s_instance = this;
            _tabs = tabs;
            _tabs.SelectedIndexChanged += new EventHandler(_tabs_SelectedIndexChanged);
        }

        private void _tabs_SelectedIndexChanged(object sender, EventArgs e)
        {
            ActivatePhoto(GetActivePhoto());
        }

        public Photo OpenPhoto(string path)
        {
            Photo photo = new Photo(ApplicationManager.getInstance().getEngine(), path);
            _photos.Add(photo);
            _tabs.TabPages.Add(photo.TabPage);
            _tabs.SelectedTab = photo.TabPage;
            // Called directly because setting SelectedTab raises no event when the page is already
            // selected, as when it is the first page added.
            ActivatePhoto(photo);
            return photo;
        }

        public Photo GetActivePhoto()
        {
            // Null when no tab is selected; a null photo then makes ActivatePhoto clear the
            // engine's active chain.
            return _tabs.SelectedTab == null ? null : _tabs.SelectedTab.Tag as Photo;
        }

        private void ActivatePhoto(Photo photo)
        {
            ApplicationManager.getInstance().getEngine().setActiveFilterChain(photo == null ? null : photo.FilterChain);
            ((MainWindow)ApplicationManager.getInstance().getMainWindow()).ShowActivePhoto(photo);
        }

        /// <summary>Repaints the active photo.</summary>
        public static void RefreshPhotoNow()
        {
            if (s_instance == null)
                return;
            Photo photo = s_instance.GetActivePhoto();
            if (photo != null)
                photo.View.Refresh();
        }
    }
}

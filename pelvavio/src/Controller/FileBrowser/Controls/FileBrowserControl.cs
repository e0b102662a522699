/*
 * Provides the file browser panel's content. At the top is a folder box with a button that adds
 * the folder to favourites. Below it are the favourites tree, the sort choice, and a large-icon
 * list of the folder's photos. The favourite paths are saved to Stickinator as one
 * newline-separated value and read back when the control is built. ShowFolder refills the list,
 * creating an engine picture for each file to read its size, rating and shooting date, and adding
 * one thumbnail keyed by the file's full path. Sorting swaps the list's comparer, and
 * double-clicking hands the selected paths to the application in the same way as paths given at
 * startup.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ImagesCPP;
using Languages;
using pelvavio.Base.ImageProperty;
using pelvavio.Interface;
using pelvavio.Windows.Forms.ListViewHelper;
using ListViewItem = pelvavio.Windows.Forms.ListViewItem;

namespace pelvavio.Controller.FileBrowser.Controls
{
    /// <summary>
    /// The file browser's content: the folder box, the favourite folders, the folder's loadable
    /// photos with thumbnails and the sort order. A double-click opens the selected photos.
    /// </summary>
    public class FileBrowserControl : UserControl
    {
        /// <summary>
        /// The Stickinator key under which the favourite paths are kept, separated by line breaks.
        /// </summary>
        private const string FAVORITES = "FileBrowser.Favorites";

        private TextBox _folder = new TextBox();
        private FavoritesTreeView _favorites = new FavoritesTreeView();
        private ComboBox _sort = new ComboBox();
        private ListView _list = new ListView();
        private ImageList _thumbnails = new ImageList();

        // The nine orders of the sort choice, in its order.
        private static readonly ListViewComparer[] s_comparers =
        {
            new ListViewItemFileNameComparer(), new ListViewItemFileDateComparer(), new ListViewItemFileSizeComparer(),
            new ListViewItemFileTypComparer(), new ListViewItemRatingComparer(), new ListViewItemShootDateComparer(),
            new ListViewItemStatusComparer(), new ListViewItemTagComparer(), new ListViewItemExtraComparer()
        };

        public FileBrowserControl()
        {
            _folder.Dock = DockStyle.Fill;
            _folder.Name = "Folder";
            _favorites.Dock = DockStyle.Top;
            _favorites.Height = 90;
            _favorites.Name = "Favorites";
            _sort.Dock = DockStyle.Top;
            _sort.DropDownStyle = ComboBoxStyle.DropDownList;
            _sort.Name = "Sort";
            _list.Dock = DockStyle.Fill;
            _list.Name = "Files";
            // Square thumbnails, with the edge length taken from the file browser controller.
            _thumbnails.ImageSize = new Size(FileBrowserController.ThumbnailSize, FileBrowserController.ThumbnailSize);
            _thumbnails.ColorDepth = ColorDepth.Depth32Bit;
            Dock = DockStyle.Fill;
            ImageList folders = new ImageList();
            folders.Images.Add(ImageContainer.Instance[ImageEnum.dir_folder_simple]);
            folders.Images.Add(ImageContainer.Instance[ImageEnum.dir_internal_disk]);
            _favorites.ImageList = folders;
            _favorites.NodeMouseClick += new TreeNodeMouseClickEventHandler(_favorites_NodeMouseClick);
            _favorites.PreviewKeyDown += new PreviewKeyDownEventHandler(_favorites_PreviewKeyDown);
            // Blank lines are dropped, so an empty stored value gives no favourites.
            foreach (string path in Stickinator.getInstance().GetValue(FAVORITES).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
                _favorites.AddPath(path);

            // These ids are added in the same order as the comparers in s_comparers, because the
            // selected index picks the comparer.
            foreach (string id in new[] { "Name", "Date", "Size", "Type", "Rating", "ShootDate", "Status", "Label", "Extra" })
                _sort.Items.Add(Language.Instance.getStringForId("@Application.FileBrowser.SortBy" + id));
            _sort.SelectedIndexChanged += new EventHandler(_sort_SelectedIndexChanged);

            _list.View = View.LargeIcon;
            _list.LargeImageList = _thumbnails;
            _list.DoubleClick += new EventHandler(_list_DoubleClick);

            _folder.KeyDown += new KeyEventHandler(_folder_KeyDown);
            Button add = new Button();
            add.Text = "+";
            add.Dock = DockStyle.Right;
            add.Width = 24;
            add.Name = "AddFavorite";
            add.Click += new EventHandler(add_Click);
            Panel folderRow = new Panel();
            folderRow.Dock = DockStyle.Top;
            folderRow.Height = 22;
            folderRow.Controls.Add(_folder);
            folderRow.Controls.Add(add);

            // Docking starts from the last control added. The folder row therefore takes the very
            // top, then favourites and sort settle under it, and the list fills what is left.
            Controls.Add(_list);
            Controls.Add(_sort);
            Controls.Add(_favorites);
            Controls.Add(folderRow);
            // Setting the index raises SelectedIndexChanged, which installs the name comparer
            // before any folder is shown.
            _sort.SelectedIndex = 0;
        }

        private void _favorites_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Each favourite node carries its full path in Tag.
            ShowFolder((string)e.Node.Tag);
        }

        private void _favorites_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Deleting a favourite saves the remaining list at once.
            if (e.KeyCode == Keys.Delete && _favorites.SelectedNode != null)
            {
                _favorites.Nodes.Remove(_favorites.SelectedNode);
                SaveFavorites();
            }
        }

        private void _sort_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Sort only reorders the items already in the list. Items added later by ShowFolder
            // are sorted again when ShowFolder calls Sort.
            _list.ListViewItemSorter = s_comparers[_sort.SelectedIndex];
            _list.Sort();
        }

        private void _list_DoubleClick(object sender, EventArgs e)
        {
            List<string> paths = new List<string>();
            foreach (ListViewItem item in _list.SelectedItems)
                paths.Add(item.FullName);
            // The double-clicked photos open the same way as paths passed to the program.
            ApplicationManager.getInstance().ParseArgs(paths.ToArray());
        }

        private void _folder_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                ShowFolder(_folder.Text);
        }

        private void add_Click(object sender, EventArgs e)
        {
            // The folder box text is added as it stands, whether or not that folder exists.
            _favorites.AddPath(_folder.Text);
            SaveFavorites();
        }

        private void SaveFavorites()
        {
            List<string> paths = new List<string>();
            foreach (TreeNode node in _favorites.Nodes)
                paths.Add((string)node.Tag);
            // Saves the nodes in their current order and then refreshes the tree's display.
            Stickinator.getInstance().SetValue(FAVORITES, string.Join("\n", paths.ToArray()));
            _favorites.UpdateNodes();
        }

        /// <summary>Lists the folder's loadable photos, sorted by the chosen order.</summary>
        public void ShowFolder(string path)
        {
            // The folder box shows the requested path even when that folder does not exist, in
            // which case the list simply stays empty.
            _folder.Text = path;
            _list.BeginUpdate();
            _list.Items.Clear();
            // Thumbnails are keyed by full path, so both collections are cleared together to start
            // the new folder from empty.
            _thumbnails.Images.Clear();
            if (Directory.Exists(path))
                foreach (FileInfo file in new DirectoryInfo(path).GetFiles())
                    if (FFMHelper.getInstance().CanLoadFile(file.Extension))
                    {
                        ListViewItem item = CreateItem(file);
                        if (item != null)
                            _list.Items.Add(item);
                    }
            _list.Sort();
            _list.EndUpdate();
        }

        /// <summary>The item's values from the file and the engine's picture; null if it does not load.</summary>
        private ListViewItem CreateItem(FileInfo file)
        {
            Picture picture;
            try
            {
                // A file whose extension is accepted but which the engine cannot open is left out
                // of the list.
                picture = ApplicationManager.getInstance().getEngine().createPicture(file.FullName);
            }
            catch (EngineException)
            {
                return null;
            }
            ListViewItem item = new ListViewItem(file.Name);
            item.FullName = file.FullName;
            item.FileSize = file.Length;
            item.LastModified = file.LastWriteTime;
            item.FileExtensionType = file.Extension.TrimStart('.').ToLowerInvariant();
            item.ImageProperty = new ImageProperties();
            item.ImageProperty.Width = picture.getBitmap().Width;
            item.ImageProperty.Height = picture.getBitmap().Height;
            int rating = picture.getRating();
            // A rating of zero or below is shown as Without.
            item.Rating = rating > 0 ? (Rating)rating : Rating.Without;
            try
            {
                // When the engine has no shooting date, ShootDate is left unset and the item is
                // kept.
                int year, month, day, hour, minute, second;
                picture.getDateTime(out year, out month, out day, out hour, out minute, out second);
                item.ShootDate = new DateTime(year, month, day, hour, minute, second);
            }
            catch (EngineException)
            {
            }
            // The engine picture is released once width, height, rating and date have been read.
            picture.erase();
            // Versions: the settings files saved under this photo's name.
            string name = Path.GetFileNameWithoutExtension(file.Name);
            // For example, "a.jpg" counts every batch setting whose file is named "a" with any
            // extension.
            item.Versions = 0;
            foreach (Stickinator.BatchSettings setting in Stickinator.getInstance().BatchSetting)
                if (Path.GetFileNameWithoutExtension(setting.Value) == name)
                    item.Versions++;
            // The thumbnail and the item share the full path as their key, which ties the icon to
            // its file.
            _thumbnails.Images.Add(file.FullName, FileBrowserController.GetThumbnail(file.FullName));
            item.ImageKey = file.FullName;
            return item;
        }

        /// <summary>Hands typed characters to the focused receiver, Delete (127) among them.</summary>
        protected override bool ProcessKeyPreview(ref Message m)
        {
            const int WM_CHAR = 0x102;
            // Only typed characters arriving while the favourites tree has focus are forwarded,
            // and the message still goes on to the normal handling afterwards.
            if (m.Msg == WM_CHAR && _favorites.Focused)
                _favorites.ShortCutKeyPressed((char)m.WParam.ToInt32());
            return base.ProcessKeyPreview(ref m);
        }
    }
}

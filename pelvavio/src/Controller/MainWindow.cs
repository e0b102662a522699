/*
 * Implements the main application window. The constructor builds the menus, translating each label
 * through Language. The photo area and menu are added, and drag and drop is wired to
 * MainWindowDragnDropManager. ShowPanels has to be called once, later, to create the four docked
 * panels. After that, moving or resizing the window re-anchors those panels through PlacePanels,
 * and any change to a panel pads the photo area through UpdatePhotoArea. Menu actions work on
 * PhotoController's active photo and do nothing when no photo is open. WndProc accepts paths sent
 * by other processes, either one at a time or as a framed batch, and opens them through ParseArgs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ImagesCPP;
using Languages;
using pelvavio.Controller.EditList;
using pelvavio.Controller.FileBrowser.Controls;
using pelvavio.Controller.PhotoInfo;
using pelvavio.Win32;
using pelvavio.Windows.Forms;

namespace pelvavio.Controller
{
    /// <summary>
    /// The main window: the menus, one tab page per open photo, drag and drop, and the
    /// WM_COPYDATA receiver through which a second launch or a drop hands over paths.
    /// </summary>
    public class MainWindow : pelvavio.Windows.Forms.Form
    {
        /// <summary>
        /// Message texts that frame a batch of paths. Any other text is treated as a path.
        /// </summary>
        private const string DATA_EXCHANGE_BEGIN = "DATA_EXCHANGE_BEGIN";
        private const string DATA_EXCHANGE_END = "DATA_EXCHANGE_END";

        private MenuStrip _menu = new MenuStrip();
        private ToolStripMenuItem _registerItem;
        private TabControl _tabs = new TabControl();
        // The paths of a framed exchange; null outside one.
        private List<string> _exchange;
        /// <summary>
        /// These four panels stay null until ShowPanels runs, and code that uses them either checks
        /// for null or runs only after ShowPanels.
        /// </summary>
        private FileBrowserWindow _fileBrowser;
        private EditListWindow _editList;
        private PhotoInfoWindow _photoInfo;
        private BirdsEye.Window _birdsEye;
        private PictureBox _birdsEyePicture = new PictureBox();
        private ToolStripMenuItem _windowMenu;
        private ToolStripMenuItem _loadSettings;
        private ToolStripMenuItem _undo;
        private ToolStripMenuItem _redo;

        public MainWindow()
        {
            _birdsEyePicture.Dock = DockStyle.Fill;
            _birdsEyePicture.SizeMode = PictureBoxSizeMode.CenterImage;
            _birdsEyePicture.Name = "Thumbnail";
            Text = "pelvavio";
            Size = new System.Drawing.Size(1024, 720);
            StartPosition = FormStartPosition.CenterScreen;
            Icon = ImageContainer.Instance._BitmapToIcon(ImageContainer.Instance[ImageEnum._photoDisplayIcon], true);
            _tabs.Dock = DockStyle.Fill;
            // The photo controller is given the tab control that holds one page per open photo.
            new PhotoController(_tabs);

            _loadSettings = DropDownMenu("@Application.Menu.File.LoadSettings");
            ToolStripMenuItem file = DropDownMenu("@Application.Menu.File",
                Item("@Application.Menu.File.Open", new EventHandler(Open_Click), Keys.Control | Keys.O),
                Item("@Application.Menu.File.SaveAs", new EventHandler(SaveAs_Click), Keys.Control | Keys.Shift | Keys.S),
                _loadSettings,
                Item("@Application.Menu.File.SaveSettings", new EventHandler(SaveSettings_Click), Keys.None),
                Item("@Application.Menu.File.Batch", new EventHandler(Batch_Click), Keys.Control | Keys.B),
                Item("@Application.Menu.File.Print", new EventHandler(Print_Click), Keys.Control | Keys.P),
                Item("@Application.Menu.File.Exit", new EventHandler(Exit_Click), Keys.None));
            // Fills Load Settings for the first time. It is rebuilt whenever UpdateLoadSettings is
            // called again.
            UpdateLoadSettings();
            _registerItem = Item("@Application.Menu.Help.Register", new EventHandler(Register_Click), Keys.None);
            ToolStripMenuItem help = DropDownMenu("@Application.Menu.Help",
                Item("@Application.Menu.Help.About", new EventHandler(About_Click), Keys.None), _registerItem);
            _undo = Item("@Application.Menu.Edit.Undo", new EventHandler(UndoManager.MakeUndo), Keys.Control | Keys.Z);
            _redo = Item("@Application.Menu.Edit.Redo", new EventHandler(UndoManager.MakeRedo), Keys.Control | Keys.Y);
            ToolStripMenuItem edit = DropDownMenu("@Application.Menu.Edit", _undo, _redo,
                Item("@Application.Menu.Edit.Copy", new EventHandler(Copy_Click), Keys.Control | Keys.C),
                Item("@Application.Menu.Edit.Preferences", new EventHandler(Preferences_Click), Keys.None));
            edit.DropDownOpening += new EventHandler(Edit_DropDownOpening);
            ToolStripMenuItem adjust = DropDownMenu("@Application.Menu.Adjust");
            foreach (string name in ApplicationManager.getInstance().getEngine().getFilterNames())
            {
                // A single ampersand would be taken as a menu mnemonic, so it is doubled for
                // display, while Tag keeps the engine's exact name.
                ToolStripMenuItem item = new ToolStripMenuItem(name.Replace("&", "&&"), null, new EventHandler(Adjust_Click));
                item.Tag = name;
                adjust.DropDownItems.Add(item);
            }
            ToolStripMenuItem tool = DropDownMenu("@Application.Menu.Tools",
                Item("@Application.Menu.Tools.DirectSelect", new EventHandler(DirectSelect_Click), Keys.None),
                Item("@Application.Menu.Tools.BlackPoint", new EventHandler(MenuControllerHandle.RegisterBlackPointHandle), Keys.None),
                Item("@Application.Menu.Tools.WhitePoint", new EventHandler(MenuControllerHandle.RegisterWhitePointHandle), Keys.None),
                Item("@Application.Menu.Tools.NeutralPoint", new EventHandler(MenuControllerHandle.RegisterNeutralPointHandle), Keys.None),
                Item("@Application.Menu.Tools.ColorPoint", new EventHandler(ColorPoint_Click), Keys.None),
                Item("@Application.Menu.Tools.RedEyePoint", new EventHandler(MenuControllerHandle.RegisterRedeyeHandle), Keys.None),
                Item("@Application.Menu.Tools.SelectionPoint", new EventHandler(SelectionPoint_Click), Keys.None),
                Item("@Application.Menu.Tools.ResetPoint", new EventHandler(MenuControllerHandle.ResetCurrentHandle), Keys.None),
                Item("@Application.Menu.Tools.WatchPoint", new EventHandler(WatchPoint_Click), Keys.None));
            _windowMenu = DropDownMenu("@Application.Menu.Window");
            _menu.Items.AddRange(new ToolStripItem[] { file, edit, adjust, tool, _windowMenu, help });

            Panel photoArea = new Panel();
            photoArea.Dock = DockStyle.Fill;
            photoArea.Controls.Add(_tabs);
            Controls.Add(photoArea);
            // The menu is added last so that it docks at the top first, and the photo area fills
            // the space below it.
            Controls.Add(_menu);
            MainMenuStrip = _menu;

            AllowDrop = true;
            DragEnter += new DragEventHandler(MainWindowDragnDropManager.DragEnter);
            DragOver += new DragEventHandler(MainWindowDragnDropManager.DragOver);
            DragLeave += new EventHandler(MainWindowDragnDropManager.DragLeave);
            DragDrop += new DragEventHandler(MainWindowDragnDropManager.DragDrop);
        }

        private void Open_Click(object sender, EventArgs e)
        {
            OpenFiles();
        }

        private void SaveAs_Click(object sender, EventArgs e)
        {
            SaveAs();
        }

        private void SaveSettings_Click(object sender, EventArgs e)
        {
            SaveSettings();
        }

        private void Batch_Click(object sender, EventArgs e)
        {
            new Batch.BatchDialog().Show(this);
        }

        private void Print_Click(object sender, EventArgs e)
        {
            Print();
        }

        private void Exit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void Register_Click(object sender, EventArgs e)
        {
            Register();
        }

        private void About_Click(object sender, EventArgs e)
        {
            ShowAbout();
        }

        private void Copy_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }

        private void Preferences_Click(object sender, EventArgs e)
        {
            new Preferences.PreferencesDialog().ShowDialog(this);
        }

        private void Edit_DropDownOpening(object sender, EventArgs e)
        {
            // Undo and Redo availability is read each time the Edit menu opens rather than being
            // kept up to date.
            _undo.Enabled = UndoManager.CanUndo;
            _redo.Enabled = UndoManager.CanRedo;
        }

        // Each Adjust item carries its filter's name.
        private void Adjust_Click(object sender, EventArgs e)
        {
            AddFilter((string)((ToolStripMenuItem)sender).Tag);
        }

        private void DirectSelect_Click(object sender, EventArgs e)
        {
            // Installs the tool as a toolbar tool.
            ApplicationManager.getInstance().getToolbarManager().RegisterTool(new Toolbars.Tools.DirectSelectTool(), 1);
        }

        private void ColorPoint_Click(object sender, EventArgs e)
        {
            MenuControllerHandle.RegisterAdjustColorHandle(sender, e);
        }

        private void SelectionPoint_Click(object sender, EventArgs e)
        {
            MenuControllerHandle.RegisterSelectionHandle(sender, e);
        }

        private void WatchPoint_Click(object sender, EventArgs e)
        {
            ApplicationManager.getInstance().getToolbarManager().RegisterTool(new Toolbars.Tools.WatchPointTool(), 1);
        }

        internal EditListWindow EditListWindow { get { return _editList; } }
        internal PhotoInfoWindow PhotoInfoWindow { get { return _photoInfo; } }

        internal DialogWindow[] Panels
        {
            // A new array is built on each call, always in this order. PlacePanels relies on that
            // order to stack the right-hand panels from top to bottom.
            get { return new DialogWindow[] { _fileBrowser, _editList, _photoInfo, _birdsEye }; }
        }

        /// <summary>Builds the four panels, owned by this window, where they were left last time.</summary>
        internal void ShowPanels()
        {
            _fileBrowser = new FileBrowserWindow(Language.Instance.getStringForId("@Application.Panel.FileBrowser"),
                DialogWindowDockingPosition.Left, DialogWindowDisplayState.Expand, DialogWindowDockingState.Docking);
            // The file browser starts as tall as the client area below the menu.
            _fileBrowser.Size = new System.Drawing.Size(260, ClientSize.Height - _menu.Height);
            _fileBrowser.MinSize = new System.Drawing.Size(160, 200);
            _editList = new EditListWindow(Language.Instance.getStringForId("@Application.Panel.EditList"));
            _photoInfo = new PhotoInfoWindow(Language.Instance.getStringForId("@Application.Panel.PhotoInfo"));
            _birdsEye = new BirdsEye.Window(Language.Instance.getStringForId("@Application.Panel.BirdsEye"));
            // The bird's eye panel shows the thumbnail in this picture box, which ShowThumbnail
            // updates.
            _birdsEye.AddControl(_birdsEyePicture);
            foreach (DialogWindow panel in Panels)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(panel.Text);
                item.Checked = true;
                item.Tag = panel;
                item.Click += new EventHandler(WindowItem_Click);
                _windowMenu.DropDownItems.Add(item);
                // Each panel is shown with this window as owner before its change events are
                // hooked up, so only moves that happen after showing reach UpdatePhotoArea.
                panel.Show(this);
                panel.LocationChanged += new EventHandler(Panel_Changed);
                panel.SizeChanged += new EventHandler(Panel_Changed);
                panel.VisibleChanged += new EventHandler(Panel_Changed);
            }
            // Restores each panel's saved placement. Move and Resize are only hooked up after
            // that, so later window moves just re-anchor the docked panels.
            PlacePanels(true);
            Move += new EventHandler(MainWindow_MoveOrResize);
            Resize += new EventHandler(MainWindow_MoveOrResize);
        }

        // Each Window item carries its panel: a click shows or hides it.
        private void WindowItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            DialogWindow panel = (DialogWindow)item.Tag;
            // The panel's visibility and the menu tick are flipped together, so they stay in step.
            panel.Visible = item.Checked = !panel.Visible;
        }

        private void Panel_Changed(object sender, EventArgs e)
        {
            UpdatePhotoArea();
        }

        private void MainWindow_MoveOrResize(object sender, EventArgs e)
        {
            PlacePanels(false);
        }

        /// <summary>The file browser against the inner left edge, the others stacked on the right.</summary>
        internal void PlacePanels(bool restore)
        {
            if (_fileBrowser == null)
                return;
            // Panel edges are given in screen coordinates because the panels are separate windows.
            System.Drawing.Rectangle client = RectangleToScreen(ClientRectangle);
            int top = client.Top + _menu.Height;
            int y = top;
            foreach (DialogWindow panel in Panels)
            {
                bool left = panel.DockingPosition == DialogWindowDockingPosition.Left;
                // Left-docked panels anchor to the left edge below the menu. Right-docked panels
                // anchor to the right edge at the running y.
                System.Drawing.Point edge = new System.Drawing.Point(left ? client.Left : client.Right, left ? top : y);
                if (restore)
                    panel.Restore(edge);
                else
                    panel.UpdateDockedLocation(edge);
                // A right panel takes its expanded height even when it is hidden or collapsed. For
                // example, with the client top at 100 and a 24-pixel menu, the edit list starts at
                // 124, and if its expanded height is 320 the photo info panel starts at 444.
                if (!left)
                    y += panel.ExpandedSize.Height;
            }
        }

        /// <summary>The types Save As offers: the formats the engine writes, NEF only for a raw picture.</summary>
        internal static string SaveAsFilter(Photo photo)
        {
            List<string> types = new List<string>();
            foreach (Batch.FileFormat format in Batch.FileFormat.Writable)
                types.Add(format.Name + " (*" + format.Extension + ")|*" + format.Extension);
            string filter = string.Join("|", types.ToArray());
            if (StandardFunctions.CheckCurrentPictureIsRaw(photo.FilterChain))
                filter += "|NEF (*.nef)|*.nef";
            return filter;
        }

        private void SaveAs()
        {
            Photo photo = PhotoController.Instance.GetActivePhoto();
            if (photo == null)
                return;
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = SaveAsFilter(photo);
                // The photo's name is suggested without its extension, so the dialog adds the
                // extension of the chosen type.
                dialog.FileName = Path.GetFileNameWithoutExtension(photo.FileName);
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    SavePhoto(photo, dialog.FileName);
            }
        }

        /// <summary>Writes the photo through the engine, in the format of the path's extension.</summary>
        internal static void SavePhoto(Photo photo, string path)
        {
            // The path's extension decides the file format, as the summary says. The save object
            // belongs to this method.
            Interface.SavePicture save = photo.FilterChain.createSavePicture(path, false);
            try
            {
                save.save();
            }
            finally
            {
                // Runs even when save throws, so the engine's save object is released either way.
                save.eraseSave();
            }
        }

        private void Print()
        {
            Photo photo = PhotoController.Instance.GetActivePhoto();
            if (photo != null)
                new Printing.PrintDialog(photo).ShowDialog(this);
        }

        /// <summary>The clipboard format of a DIB with colour space (CF_DIBV5 = 17), as Windows Forms names it.</summary>
        internal const string DibV5Format = "Format17";

        /// <summary>
        /// Puts the active photo on the clipboard as a DIB V5: the header with the sRGB profile
        /// (where one is installed) and then the pixels, top-down, 24 bits.
        /// </summary>
        internal void CopyToClipboard()
        {
            Photo photo = PhotoController.Instance.GetActivePhoto();
            if (photo == null)
                return;
            System.Drawing.Bitmap bitmap = photo.Picture.getBitmap();
            // The native header is followed in memory by the profile bytes. Both are copied into
            // the managed block together, using the sizes given in the header, and the native
            // block is freed straight after.
            IntPtr header = ColorManagementHelper.CreateBITMAPV5HEADER(bitmap.Size, ColorManagementHelper.sRGBProfile);
            BITMAPV5HEADER fields = (BITMAPV5HEADER)Marshal.PtrToStructure(header, typeof(BITMAPV5HEADER));
            byte[] block = new byte[fields.bV5Size + fields.bV5ProfileSize];
            Marshal.Copy(header, block, 0, block.Length);
            ColorManagementHelper.DestroyBITMAPV5HEADER(header);
            MemoryStream dib = new MemoryStream();
            dib.Write(block, 0, block.Length);
            // Each DIB row is padded to a multiple of 4 bytes. For example, a width of 5 gives 15
            // bytes, and (15 + 3) & ~3 gives 16.
            int stride = (bitmap.Width * 3 + 3) & ~3;
            for (int y = 0; y < bitmap.Height; y++)
            {
                // A fresh row array leaves its padding bytes at zero.
                byte[] row = new byte[stride];
                for (int x = 0; x < bitmap.Width; x++)
                {
                    System.Drawing.Color c = bitmap.GetPixel(x, y);
                    // DIB pixels are stored in blue, green, red order.
                    row[x * 3] = c.B;
                    row[x * 3 + 1] = c.G;
                    row[x * 3 + 2] = c.R;
                }
                // Rows are written starting from y = 0, so the top of the image comes first.
                dib.Write(row, 0, stride);
            }
            // Windows Forms gives "Format17" the id 17 only once that id has been asked for.
            DataFormats.GetFormat(17);
            Clipboard.SetData(DibV5Format, dib);
        }

        /// <summary>Load Settings lists the settings files kept in Stickinator.</summary>
        internal void UpdateLoadSettings()
        {
            // The menu is rebuilt from scratch, so calling this again after the settings list
            // changes leaves no stale entries.
            _loadSettings.DropDownItems.Clear();
            foreach (Stickinator.BatchSettings setting in Stickinator.getInstance().BatchSetting)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(Path.GetFileNameWithoutExtension(setting.Value), null, new EventHandler(LoadSettings_Click));
                item.Tag = setting.Value;
                _loadSettings.DropDownItems.Add(item);
            }
            // The menu is disabled when no settings files are known.
            _loadSettings.Enabled = _loadSettings.DropDownItems.Count > 0;
        }

        // Each Load Settings item carries its settings file.
        private void LoadSettings_Click(object sender, EventArgs e)
        {
            LoadSettings((string)((ToolStripMenuItem)sender).Tag);
        }

        /// <summary>Saves filters of the active photo's chain, the selected entry's ticked.</summary>
        private void SaveSettings()
        {
            Photo photo = PhotoController.Instance.GetActivePhoto();
            if (photo != null)
                Batch.FilterChainSaveController.ShowDialog(photo.FilterChain, _editList.EditListViewManager.SelectedComponent);
        }

        /// <summary>Adds the settings file's filters to the active photo, one undo step.</summary>
        internal void LoadSettings(string file)
        {
            Photo photo = PhotoController.Instance.GetActivePhoto();
            if (photo == null)
                return;
            Interface.FilterChain loaded;
            Interface.IPTC iptc;
            try
            {
                // When loading fails, the failure is logged and the photo is left untouched.
                ApplicationManager.getInstance().getEngine().loadPictureSettings(file, out loaded, out iptc);
            }
            catch (Interface.EngineException ex)
            {
                Base.Logger.LogAction("Cannot load {0}: {1}", file, ex.Message);
                return;
            }
            // The undo section brackets every added filter, so one Undo removes the whole loaded
            // set.
            photo.FilterChain.setUndoSectionBegin();
            foreach (Interface.Filter filter in loaded.getFilters())
                photo.FilterChain.addFilter(EditList.EditListController.Copy(filter));
            photo.FilterChain.setUndoSectionEnd();
            loaded.eraseFilterChain();
            iptc.eraseIPTC();
            // Redraws the edit list so that it shows the added filters.
            _editList.EditListViewManager.ShowPhoto(photo);
        }

        /// <summary>Adds the engine's filter to the active photo, one undo step; nothing without a photo.</summary>
        internal void AddFilter(string name)
        {
            Photo photo = PhotoController.Instance.GetActivePhoto();
            if (photo != null)
                _editList.EditListViewManager.updateView(photo.EditListController.AddFilter(name));
        }

        /// <summary>The photos take the room between the docked panels.</summary>
        private void UpdatePhotoArea()
        {
            // Padding on the photo area shrinks the tab control between the docked panels. For
            // example, with a 260-pixel file browser and a 306-pixel edit list, the tabs get 260
            // on the left and 306 on the right.
            int left = _fileBrowser.Visible && _fileBrowser.IsDocked ? _fileBrowser.Width : 0;
            int right = 0;
            foreach (DialogWindow panel in Panels)
                if (panel != _fileBrowser && panel.Visible && panel.IsDocked)
                    right = Math.Max(right, panel.Width);
            _tabs.Parent.Padding = new Padding(left, 0, right, 0);
        }

        internal void ShowActivePhoto(Photo photo)
        {
            // This may run before ShowPanels, so each panel is checked for null.
            if (_editList != null)
                _editList.EditListViewManager.ShowPhoto(photo);
            if (_photoInfo != null)
                _photoInfo.ShowPhoto(photo);
            // With no photo, the bird's eye picture is cleared. Otherwise the photo refreshes its
            // own thumbnail.
            if (photo != null)
                photo.RefreshThumbnail(false);
            else
                ShowThumbnail(null);
        }

        internal void ShowThumbnail(System.Drawing.Image thumbnail)
        {
            _birdsEyePicture.Image = thumbnail;
        }

        internal static ToolStripMenuItem DropDownMenu(string id, params ToolStripItem[] items)
        {
            ToolStripMenuItem menu = new ToolStripMenuItem(Language.Instance.getStringForId(id));
            menu.DropDownItems.AddRange(items);
            return menu;
        }

        internal static ToolStripMenuItem Item(string id, EventHandler click, Keys shortcut)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(Language.Instance.getStringForId(id), null, click);
            item.ShortcutKeys = shortcut;
            return item;
        }

        internal void RemoveRegisterMenuItem()
        {
            // Owner is null once the item has been removed, so a second call does nothing.
            if (_registerItem.Owner != null)
                _registerItem.Owner.Items.Remove(_registerItem);
        }

        public void OpenFiles()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Multiselect = true;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    ApplicationManager.getInstance().ParseArgs(dialog.FileNames);
            }
        }

        private void ShowAbout()
        {
            string key = null, name = null, company = null;
            int daysLeft = 0;
            // The registration details are filled in through the ref arguments before the box is
            // built.
            Interface.EngineStatic.getRegistrationInfos(ref key, ref name, ref company, ref daysLeft);
            AboutWindow about = new AboutWindow(key, name, company, daysLeft);
            about._IsSplashScreen = false;
            // Modeless: the box disposes itself on a click, which under Mono leaves a modal owner disabled.
            about.Show(this);
        }

        /// <summary>Runs the licence dialogs again; Exit there ends the program.</summary>
        private void Register()
        {
            try
            {
                SplashScreenShow splash = new SplashScreenShow();
                // Showing the splash screen runs the licence dialogs, and its RemoveMenuItem is
                // passed on so the Register item can be removed.
                ApplicationManager.getInstance().RemoveRegisterMenuItem(splash.RemoveMenuItem);
            }
            catch (Exception ex)
            {
                Base.Logger.LogAction(ex.Message);
                // Any failure while registering is logged and then closes this window.
                Close();
            }
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == User32.WM_COPYDATA)
            {
                COPYDATASTRUCT cds = (COPYDATASTRUCT)Marshal.PtrToStructure(m.LParam, typeof(COPYDATASTRUCT));
                // Only WM_COPYDATA messages carrying this dwData value are handled here. All other
                // messages and values go to the base handler.
                if (cds.dwData == (UIntPtr)42)
                {
                    // cbData counts bytes of UTF-16 text including the closing null, so halving it
                    // and taking one away gives the characters. For example, 20 bytes give 9
                    // characters.
                    string text = Marshal.PtrToStringUni(cds.lpData, cds.cbData / 2 - 1);
                    // The senders write paths with backslashes; here the separator is a slash.
                    if (Path.DirectorySeparatorChar == '/')
                        text = text.Replace('\\', '/');
                    if (text == DATA_EXCHANGE_BEGIN)
                        _exchange = new List<string>();
                    else if (text == DATA_EXCHANGE_END)
                    {
                        // An end without a begin opens nothing.
                        List<string> paths = _exchange;
                        _exchange = null;
                        if (paths != null)
                            ApplicationManager.getInstance().ParseArgs(paths.ToArray());
                    }
                    else if (_exchange != null)
                        _exchange.Add(text);
                    else
                        // An older sender, or ArgumentForwarder, sends lone paths.
                        ApplicationManager.getInstance().ParseArgs(new string[] { text });
                    // A result of 1 tells the sender the message was handled.
                    m.Result = new IntPtr(1);
                    return;
                }
            }
            base.WndProc(ref m);
        }
    }
}

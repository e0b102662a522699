/*
 * Creates the single manager lazily; it owns the engine and, once ShowMainWindow has run, the main
 * window. The getters for the edit list, photo info, load-settings item and enabled state all go
 * through that window, so they need ShowMainWindow to have run first. getInstance logs the failure
 * and returns null when the engine constructor throws, and it leaves the instance unset so the
 * next call tries again. DisposeInstance disposes any window and drops the instance, so the next
 * getInstance builds a fresh engine.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using pelvavio.Base;
using pelvavio.Controller.WindowManagement;
using pelvavio.Interface;

namespace pelvavio.Controller
{
    /// <summary>
    /// The program's singleton: it owns the engine and, with the interface, the main window and
    /// its controllers.
    /// </summary>
    public class ApplicationManager
    {
        /// <summary>False in command-line mode: no window is built.</summary>
        public static bool s_withUI = true;
        /// <summary>
        /// Raised once by ShowMainWindow, after the window and its panels are visible.
        /// </summary>
        public static event EventHandler HideSplashScreen;

        private static ApplicationManager s_instance;
        private Engine _engine;
        private MainWindow _mainWindow;
        private Toolbars.ToolbarManager _toolbarManager = new Toolbars.ToolbarManager();

        private ApplicationManager(Engine engine)
        {
            _engine = engine;
        }

        /// <summary>null when the engine cannot be created.</summary>
        public static ApplicationManager getInstance()
        {
            if (s_instance == null)
            {
                Engine engine;
                try
                {
                    engine = new Engine();
                }
                catch (Exception ex)
                {
                    Logger.LogAction(ex.ToString());
                    // s_instance stays null here, so callers must check for null and a later call
                    // retries engine creation.
                    return null;
                }
                s_instance = new ApplicationManager(engine);
            }
            return s_instance;
        }

        public static void DisposeInstance()
        {
            if (s_instance != null && s_instance._mainWindow != null)
                s_instance._mainWindow.Dispose();
            // Cleared even when no window was ever built (command-line mode), so the next
            // getInstance creates a new Engine.
            s_instance = null;
        }

        public Engine getEngine()
        {
            return _engine;
        }

        public pelvavio.Windows.Forms.Form getMainWindow()
        {
            return _mainWindow;
        }

        public void UpdateLoadSettingsMenuItem()
        {
            // _mainWindow is null until ShowMainWindow runs, so this and the other window getters
            // need that call first.
            _mainWindow.UpdateLoadSettings();
        }

        public EditList.EditListWindow getEditListWindow()
        {
            return _mainWindow.EditListWindow;
        }

        public PhotoInfo.PhotoInfoWindow getPhotoInfoWindow()
        {
            return _mainWindow.PhotoInfoWindow;
        }

        public Toolbars.ToolbarManager getToolbarManager()
        {
            return _toolbarManager;
        }

        public PhotoController getPhotoController()
        {
            return PhotoController.Instance;
        }

        public pelvavio.Windows.Forms.Form ShowMainWindow()
        {
            _mainWindow = new MainWindow();
            // The window is registered with WindowInitializer before it is shown and its panels
            // are placed.
            WindowInitializer.MainWindow = _mainWindow;
            _mainWindow.Show();
            _mainWindow.ShowPanels();
            // The null test covers the case where no handler is subscribed; the splash is hidden
            // only after the panels are shown.
            if (HideSplashScreen != null)
                HideSplashScreen(this, EventArgs.Empty);
            return _mainWindow;
        }

        public void ShowWelcomeScreen()
        {
            // The main window is passed as owner, so the welcome screen belongs to it.
            new WelcomeScreen().Show(_mainWindow);
        }

        /// <summary>Opens every loadable path, with a wait cursor while they load.</summary>
        public void ParseArgs(string[] args)
        {
            using (new WaitCursor())
            {
                // Paths whose extension FFMHelper cannot load are skipped without a message. An
                // EngineException from one file is logged and the remaining paths still open; for
                // example, with "a.jpg bad.jpg" a failing bad.jpg leaves a.jpg open.
                foreach (string path in args)
                {
                    try
                    {
                        if (FFMHelper.getInstance().CanLoadFile(Path.GetExtension(path)))
                            PhotoController.Instance.OpenPhoto(path);
                    }
                    catch (EngineException ex)
                    {
                        Logger.LogAction("Cannot open {0}: {1}", path, ex.Message);
                    }
                }
            }
        }

        /// <summary>With reset, the panels' remembered layout is forgotten.</summary>
        public void ResetPreferences(bool reset)
        {
            if (!reset)
                return;
            // Forgets the stored values selected by "Window.". The panels are placed again only if
            // a window exists, which it does not in command-line mode.
            Stickinator.getInstance().RemoveValues("Window.");
            if (_mainWindow != null)
                _mainWindow.PlacePanels(true);
        }

        public void RemoveRegisterMenuItem(bool remove)
        {
            if (remove && _mainWindow != null)
                _mainWindow.RemoveRegisterMenuItem();
        }

        public bool EnableMainWindow
        {
            // Write-only, and it requires the main window to exist.
            set { _mainWindow.Enabled = value; }
        }

        /// <summary>Starts the updater installed beside the program, if there is one.</summary>
        public static void StartBellerioUpdater(bool interactive)
        {
            // Looks for Updater.exe in the program's base directory. If the file is missing
            // nothing happens; otherwise it starts with "-interactive" or with no arguments.
            string updater = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Updater.exe");
            if (File.Exists(updater))
                Process.Start(updater, interactive ? "-interactive" : "");
        }
    }
}

using System;
using System.Windows.Forms;



namespace pelvavio.Controller {
    /// <summary>
    /// changes the mouse cursor to waiting state and restores it after leaving scope
    /// can be used only withing: using (new WaitCursor()) {}
    /// </summary>
    public class WaitCursor : IDisposable {
        
        /// <summary>
        /// Always sets the main window's cursor, not a per-control one, so nested or concurrent
        /// instances share one cursor and the first Dispose resets it for all.
        /// </summary>
        public WaitCursor() {
            Control mainWindow = ApplicationManager.getInstance().getMainWindow();
            mainWindow.Cursor = System.Windows.Forms.Cursors.WaitCursor;
        }

        /// <summary>
        /// Restores Default rather than the cursor seen on entry, so any custom cursor set before
        /// construction is lost.
        /// </summary>
        public void Dispose() {
            Control mainWindow = ApplicationManager.getInstance().getMainWindow();
            mainWindow.Cursor = System.Windows.Forms.Cursors.Default;
        }
    }

    /// <summary>
    /// changes the mouse cursor to busy state and restores it after leaving scope
    /// can be used only withing: using (new BusyCursor()) {}
    /// </summary>
    public class BusyCursor : IDisposable {
        
        /// <summary>
        /// AppStarting shows the arrow with a busy indicator, so the window stays visibly usable
        /// while the operation runs.
        /// </summary>
        public BusyCursor() {
            Control mainWindow = ApplicationManager.getInstance().getMainWindow();
            mainWindow.Cursor = System.Windows.Forms.Cursors.AppStarting;
        }

        public void Dispose() {
            Control mainWindow = ApplicationManager.getInstance().getMainWindow();
            mainWindow.Cursor = System.Windows.Forms.Cursors.Default;
        }
    }
}

/*
 * Last-resort handler for exceptions on application threads. It moves itself onto the main
 * window's UI thread, logs the exception, and shows a localized warning. For out-of-memory errors,
 * it first frees every thumbnail and then redraws the photo. If the recovery or the message itself
 * throws, it shows a plain fatal-error box and exits the application. A private helper formats an
 * exception's message, type and stack trace into an Abort/Retry/Ignore box.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using pelvavio.Controller.WindowManagement;

namespace pelvavio
{
    public class ThreadExceptionHandler
    {
        public static void ApplicationThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // Called from a non-UI thread, the handler queues itself with the same arguments on
            // the main window's thread and returns at once. The real work happens on the second,
            // UI-thread call.
            if (WindowInitializer.MainWindow.InvokeRequired)
            {
                WindowInitializer.MainWindow.BeginInvoke(
                    new System.Threading.ThreadExceptionEventHandler(ApplicationThreadException), 
                    new object[] { sender, e });
            }
            else
            {                
                Base.Logger.LogAction("BEGIN");
                Base.Logger.LogAction("ThreadExceptionEventArgs {0}", e.Exception.Message);
                try
                {
                    Type exceptionType = e.Exception.GetType();
                    // This compares exact types, so subclasses of OutOfMemoryException, such as
                    // InsufficientMemoryException, get the restart message instead of the recovery
                    // path.
                    if (exceptionType == typeof(System.OutOfMemoryException))
                    {
                        // Frees thumbnail memory before showing the box, which gives the message
                        // and the later photo refresh room to allocate.
                        Controller.FileBrowserController.EmergencyFreeAllThumbnails();

                        System.Windows.Forms.MessageBox.Show(
                            WindowInitializer.MainWindow,
                            Languages.Language.Instance.getStringForId("@Application.Errors.MemoryCritical"),
                            Languages.Language.Instance.getStringForId("@Application.Generic.Warning"),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation);
                        Controller.PhotoController.RefreshPhotoNow();
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(
                            WindowInitializer.MainWindow,
                            Languages.Language.Instance.getStringForId("@Application.Errors.PleaseRestartApplication"),
                            Languages.Language.Instance.getStringForId("@Application.Generic.Warning"),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation);
                    }
                }
                catch
                {
                    // Application.Exit sits in finally so the application shuts down even if this
                    // fallback box also fails.
                    try
                    {
                        System.Windows.Forms.MessageBox.Show("Fatal Error", "Fatal Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                    finally
                    {
                        Application.Exit();
                    }
                }
                Base.Logger.LogAction("END");
            }
        }

        private static DialogResult ShowThreadExceptionDialog(Exception ex)
        {
            string msg = "Unhandled Exception:\n\n"
                 + ex.Message + "\n\n" + ex.GetType()
                 + "\n\nStack Trace:\n" + ex.StackTrace;
            // Returns the button the user pressed, which the caller can act on.
            return MessageBox.Show(
                WindowInitializer.MainWindow,
                msg, "Application Error", 
                MessageBoxButtons.AbortRetryIgnore, 
                MessageBoxIcon.Stop);
        }
    }
}

namespace pelvavio.Controller.WindowManagement
{
    /// <summary>
    /// The main window, for code that must reach it from any thread.
    /// </summary>
    public static class WindowInitializer
    {
        public static pelvavio.Windows.Forms.Form MainWindow;
    }
}

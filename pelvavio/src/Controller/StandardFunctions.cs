/*
 * Helpers for photo editing and settings forms. One checks whether the current picture of a filter
 * chain is a Nikon raw file by walking the extension list the engine reports for it. The others
 * let the user pick a file or a folder and write the full path of that choice into a TextBox. The
 * engine info object is released on every exit path. The dialogs loop until the user cancels or a
 * path is read without an exception.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace pelvavio.Controller
{
    internal static class StandardFunctions
    {
        /// <summary>
        /// Returns true as soon as any reported extension ends in "nef" or "nrw", ignoring case.
        /// Returns false when none do or when the engine throws an EngineException.
        /// </summary>
        internal static bool CheckCurrentPictureIsRaw(Interface.FilterChain fc)
        {
            Interface.FFMinfo info = null;
            try
            {
                Interface.Picture p;
                fc.getPicture(out p);
                String fileName = p.getFileName();
                info = ApplicationManager.getInstance().getEngine().createFFMinfoForFile(fileName);
                int j = 0;
                // The j == 0 clause forces the first call to getFFMext. After that, the loop keeps
                // asking for the next index until an empty string comes back. For example, with
                // extensions "jpg", "nef": index 0 does not match, and index 1 returns true.
                for (String ext = ""; ext != "" || j == 0; j++)
                {
                    ext = info.getFFMext(j);
                    if (ext.ToLower().EndsWith("nef"))
                    {
                        return true;
                    }
                    if (ext.ToLower().EndsWith("nrw"))
                    {
                        return true;
                    }
                }
            }
            catch (Interface.EngineException)
            {
                // no raw then
            }
            finally
            {
                // This runs even after the early return inside the loop, so the info created above
                // is erased whether the check succeeds, fails or throws.
                if (info != null)
                {
                    info.eraseFFMinfo();
                }
            }
            return false;
        }

        /// <summary>
        /// The result starts as the box's current text. If the user cancels, picks nothing, or
        /// picks a path that does not exist, the box is rewritten with its old value.
        /// </summary>
        internal static void BrowseForFileOrDirectory(
            TextBox insertResult,
            bool browserForFile,
            String startPath,
            String filter)
        {
            String result = insertResult.Text;

            // Dialogs are owned by the TextBox's form when it has one, so they open modal to that
            // window.
            Form parent = insertResult != null ? insertResult.FindForm() : null;
            if (browserForFile)
            {
                System.Windows.Forms.OpenFileDialog fileDialog = new System.Windows.Forms.OpenFileDialog();
                // An empty filter means every file is shown, under a localized "all files" label.
                // Any other value is passed to the dialog as is.
                if (filter == "")
                {
                    fileDialog.Filter = String.Format("{0} (*.*)|*.*", Languages.Language.Instance.getStringForId("@Application.Generic.AllFiles"));
                }
                else
                {
                    fileDialog.Filter = filter;
                }
                fileDialog.InitialDirectory = startPath;


                DialogResult dr = DialogResult.None;

                // The loop ends on Cancel. It also ends after OK unless reading the path threw,
                // which sets Retry so the dialog is shown again.
                while (DialogResult.OK != dr)
                {
                    // Show dialog
                    if (parent != null)
                    {
                        dr = fileDialog.ShowDialog(parent);
                    }
                    else
                    {
                        dr = fileDialog.ShowDialog();
                    }

                    if (DialogResult.OK != dr)
                    {
                        break;
                    }

                    // An OK with an empty file name leaves the result unchanged and still ends the
                    // loop.
                    if (!fileDialog.FileName.Equals(""))
                    {
                        try
                        {
                            FileInfo checkFile = new FileInfo(fileDialog.FileName);
                            // A chosen file that does not exist is ignored without a message, and
                            // the old text is kept.
                            if (checkFile.Exists)
                            {
                                result = checkFile.FullName;
                            }
                        }
                        catch (Exception e)
                        {
                            // if we fail (such as non-file characters, let the user try again)
                            Windows.Forms.PelvavioMessageBox n = new pelvavio.Windows.Forms.PelvavioMessageBox(e.Message, Languages.Language.Instance.getStringForId("@Application.Generic.Warning"));
                            if (parent != null)
                            {
                                n.ShowDialog(parent);
                            }
                            else
                            {
                                n.ShowDialog();
                            }
                            // Retry is anything other than OK, so the while condition reopens the
                            // dialog for another try.
                            dr = DialogResult.Retry;
                        }
                    }
                }
                fileDialog.Dispose();
            }
            else
            {
                System.Windows.Forms.FolderBrowserDialog folderDialog = new System.Windows.Forms.FolderBrowserDialog();

                folderDialog.Description = Languages.Language.Instance.getStringForId("@Application.DirectoryBrowser.BrowseForFolder");
                folderDialog.ShowNewFolderButton = true;
                folderDialog.SelectedPath = startPath;

                DialogResult dr = DialogResult.None;

                // This mirrors the file loop, but it checks the selected folder. The user may
                // create a new folder from the dialog.
                while (DialogResult.OK != dr)
                {
                    // Show dialog
                    if (parent != null)
                    {
                        dr = folderDialog.ShowDialog(parent);
                    }
                    else
                    {
                        dr = folderDialog.ShowDialog();
                    }

                    if (DialogResult.OK != dr)
                    {
                        break;
                    }

                    try
                    {
                        DirectoryInfo checkDir = new DirectoryInfo(folderDialog.SelectedPath);
                        if (checkDir.Exists)
                        {
                            result = checkDir.FullName;
                        }
                    }
                    catch (Exception e)
                    {
                        // if we fail (such as non-file characters, let the user try again)
                        Windows.Forms.PelvavioMessageBox n = new pelvavio.Windows.Forms.PelvavioMessageBox(e.Message, Languages.Language.Instance.getStringForId("@Application.Generic.Warning"));
                        if (parent != null)
                        {
                            n.ShowDialog(parent);
                        }
                        else
                        {
                            n.ShowDialog();
                        }
                        dr = DialogResult.Retry;
                    }
                }
                folderDialog.Dispose();
            }

            insertResult.Text = result;
            // Puts the caret at the end of the text with nothing selected.
            insertResult.Select(result.Length, 0);
        }

        /// <summary>
        /// Same as the four-argument form with an empty filter, so the file dialog offers all
        /// files.
        /// </summary>
        internal static void BrowseForFileOrDirectory(
            TextBox insertResult,
            bool browserForFile,
            String startPath)
        {
            BrowseForFileOrDirectory(
                insertResult,
                browserForFile,
                startPath,
                "");
        }
    }
}

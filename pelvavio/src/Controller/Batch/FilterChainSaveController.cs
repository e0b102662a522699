/*
 * Shows the filter-chain save dialog, starting in the user settings folder or, if none is stored
 * yet, the default settings folder. On OK with a non-empty save name, it creates the target
 * subfolder, saves the chain through the engine, adds the file to the batch settings list if it is
 * not already there, stores the chosen folder and refreshes the load-settings menu. The dialog is
 * disposed whether or not the user confirmed.
 */
using System;
using System.IO;
using System.Windows.Forms;

using pelvavio.Interface;

namespace pelvavio.Controller.Batch
{
	class FilterChainSaveController
	{
		private FilterChainSaveController(){}


		internal static void ShowDialog(FilterChain filterChainAll, Editlist.IEditListComponentWrapper fcModel)
		{
			Stickinator stickinator				=	Stickinator.getInstance();
			FilterChainSaveDialog fcSaveDialog  =	new FilterChainSaveDialog();

			fcSaveDialog.SetupFilterChain(filterChainAll, fcModel);

			string dest							=	stickinator.GetValue("SaveSettings.UserSettingsDir");
			if (dest == "")
			{
				dest							= stickinator.GetValue("SaveSettings.SettingsDir"); 
			}
			fcSaveDialog.Destination			= dest;

			if (fcSaveDialog.ShowDialog() == DialogResult.OK)
			{
				string saveSettingsAs			= fcSaveDialog.SaveSettingsAs;
				if (saveSettingsAs != "")
				{
					Engine engine			= ApplicationManager.getInstance().getEngine();
					string fname			= fcSaveDialog.SingleFilterName;

					// The folder path is the destination and filter name joined as plain strings.
					CreateDirectory(fcSaveDialog.Destination + fname);
					string fullFileName		= FilterChainSaveDialog.FullFileName(fcSaveDialog.Destination, fname, fcSaveDialog.FileName);
					engine.savePictureSettings(fullFileName, fcSaveDialog.ResultFilterChain, 
							new IPTC(System.IntPtr.Zero));

					if (MustInsertSettingsInStickinator(fullFileName))
					{
						// Only added when no entry matches, so saving the same file again does not
						// duplicate it.
						stickinator.BatchSetting.Add(new Stickinator.BatchSettings(true, fullFileName));
					}

					// The next dialog opens in this folder.
					stickinator.SetValue("SaveSettings.UserSettingsDir", fcSaveDialog.Destination);
					ApplicationManager.getInstance().UpdateLoadSettingsMenuItem();
				}
				fcSaveDialog.Close();
			}
			fcSaveDialog.Dispose();
		}


		private static void CreateDirectory(string path)
		{
			DirectoryInfo	dir					= new DirectoryInfo(path);

			if (!dir.Exists)
			{
				try
				{
					dir.Create();
				}
				catch
				{
					// The error is only shown, not rethrown, so the caller still goes on to save.
					MessageBox.Show(Languages.Language.Instance.getStringForId("@Application.Errors.CouldNotCreatePath"),
						Languages.Language.Instance.getStringForId("@Application.Generic.Warning"),
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
		}

		private static bool MustInsertSettingsInStickinator(string filename)
		{
			Stickinator		 stickinator		=	Stickinator.getInstance();

			foreach (Stickinator.BatchSettings b in stickinator.BatchSetting)
			{
				// Ignores case, so paths differing only in letter case count as the same file.
				if (String.Compare(b.Value, filename, true) == 0)
				{
					return false;
				}
			}
			return true;
		}
	}
}

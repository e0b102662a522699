/*
 * Shows favorite folders as top-level tree nodes, each storing its path string in Tag, and colors
 * nodes of missing folders gray. AddPath ignores empty or already-listed paths; UpdateNodes
 * re-checks existence to recolor nodes.
 */
using System.IO;
using System.Windows.Forms;
using pelvavio.Windows.Forms;
using System.Drawing;

namespace pelvavio.Controller.FileBrowser
{
	class FavoritesTreeView : TreeView, IShortCutReceiver
	{
		public FavoritesTreeView()
		{
			HideSelection = false;
		}

		public void AddPath(string path)
		{
			if (path == "")
				return;

			//check for conflicts
			foreach(TreeNode node in Nodes)
			{
				string strPath = node.Tag as string;
				// Exact string comparison, so "C:\a" and "C:\a\" both get added.
				if (strPath == path)
					return;
			}

			//add path
			DirectoryInfo info = new DirectoryInfo(path);

			TreeNode favNode = new TreeNode(info.Name, DirectoryBrowserController.GetImageIndex(info.FullName), DirectoryBrowserController.GetImageIndex(info.FullName));
			favNode.Tag = path;
			favNode.ForeColor = info.Exists? Color.Black: Color.Gray;			
			Nodes.Add(favNode);
		}

		public void UpdateNodes()
		{
			// Batches the recoloring into one repaint.
			BeginUpdate();
			foreach(TreeNode node in Nodes)
			{
				string path = node.Tag as string;
				if (path != null)
				{					
					DirectoryInfo info = new DirectoryInfo(path);
					node.ForeColor = info.Exists? Color.Black: Color.Gray;					
				}
			}
			EndUpdate();
		}

		#region IShortCutReceiver members
		public void ShortCutKeyPressed(char c)
		{
			const char back = (char)127;

			if (c == back)
			{
				// Character 127 (ASCII DEL) is handled as a Delete key press.
				OnPreviewKeyDown(new PreviewKeyDownEventArgs(Keys.Delete));
			}
		}
		#endregion
	}
}

/*
 * Reports whether the active filter chain can undo or redo, and provides handlers that undo or
 * redo edits on the active photo. Both checks return false when the chain is not valid or the
 * engine throws an EngineException. Each handler first cancels the color picker and the active
 * tool, then steps the photo's edit list. It passes the returned wrappers to the edit list window
 * so the view shows the new state.
 */
using System;
using System.Collections.Generic;
using pelvavio.Controller;
using pelvavio.Interface;
using pelvavio.Editlist;

namespace pelvavio.Controller
{
    public class UndoManager
    {
        internal UndoManager()
        { }

        internal static bool CanUndo
        {
            get
            {
                // Stays false unless a valid chain answers, so any engine failure reads as "cannot
                // undo".
                bool retval = false;
                try
                {
                    FilterChain activeChain = ApplicationManager.getInstance().getEngine().getActiveFilterChain();

                    if (FilterChain.IsValid(activeChain))
                    {
                        retval = activeChain.canUndo();
                    }
                }
                catch (EngineException)
                {
                }

                return retval;
            }
        }

        internal static bool CanRedo
        {
            get
            {
                bool retval = false;
                try
                {
                    FilterChain activeChain = ApplicationManager.getInstance().getEngine().getActiveFilterChain();
                    if (FilterChain.IsValid(activeChain))
                    {
                        retval = activeChain.canRedo();
                    }
                }
                catch (EngineException)
                {
                }
                return retval;
            }
        }

        /// <summary>
        /// The EventHandler signature lets this be attached directly to UI events; sender and e are
        /// not used.
        /// </summary>
        internal static void MakeUndo(object sender, EventArgs e)
        {
            Photo photo = ApplicationManager.getInstance().getPhotoController().GetActivePhoto();

            // Without an active photo the call does nothing.
            if (photo != null)
            {
                // Interactions in progress are closed before the edit list changes, so none stays
                // open across the undo.
                EditList.EditListViewManager.CancelColorPicker();
                ApplicationManager.getInstance().getToolbarManager().ActiveTool.cancelTool();
                // The wrappers returned by undo are what the edit list view is rebuilt from.
                List<EditListActionObjectWrapper> wrappers = photo.EditListController.undo();
                ApplicationManager.getInstance().getEditListWindow().EditListViewManager.updateView(wrappers);
            }
        }

        internal static void MakeRedo(object sender, EventArgs e)
        {
            Photo photo = ApplicationManager.getInstance().getPhotoController().GetActivePhoto();

            if (photo != null)
            {
                // As in undo, both interactions are cancelled before the edit list steps forward,
                // here with the tool cancelled first.
                ApplicationManager.getInstance().getToolbarManager().ActiveTool.cancelTool();
                EditList.EditListViewManager.CancelColorPicker();
                List<EditListActionObjectWrapper> wrappers = photo.EditListController.redo();
                ApplicationManager.getInstance().getEditListWindow().EditListViewManager.updateView(wrappers);
            }
        }
    }
}

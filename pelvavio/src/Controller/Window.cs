/*
 * Provides a dialog window for the bird's-eye screen component, docked on the right and expanded
 * at start. The constructor fixes its name and size, makes that size the minimum and records a
 * narrow collapsed size. The four create overrides supply right-side objects for each floating or
 * docked, collapsed or expanded state. Controls go in and out through the inherited content panel,
 * and moving the window refreshes the active photo's thumbnail.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using pelvavio.Windows.Forms;
using pelvavio.Windows.Forms.DialogWindowHelper;

using pelvavio.Controller;
using pelvavio.Base.Workspaces;

namespace pelvavio.Controller
{
    namespace BirdsEye
    {
        #region Window
        public class Window : DialogWindow
        {
            #region Construction/Destruction
            internal Window(string name)
                : base(name, DialogWindowDockingPosition.Right, DialogWindowDisplayState.Expand, DialogWindowDockingState.Docking, true)
            {
                Name = "BirdsEyeWindow";

                Size = new Size(306, 107);

                // Runs after Size is set, so the minimum becomes 306 by 107 rather than whatever
                // size the base constructor left.
                InitComponents();
                // Collapsing keeps the full 107 height but shrinks the width to 18.
                _collapsedSize = new Size(18, 107);
            }

            #endregion

            #region ScreenComponent

            public override pelvavio.Base.Workspaces.ScreenComponent ScreenComponent
            {
                get { return ScreenComponent.BirdsEye; }
            }
            #endregion

            #region Components

            void InitComponents()
            {
                MinSize = Size;
            }
            #endregion

            #region Default Behavior

            /// <summary>
            /// Matches the size given in the constructor.
            /// </summary>
            protected override Size DefaultSize
            {
                get { return new Size(306, 107); }
            }
            internal void RemoveControl(Control control) { _dialogContent.Controls.Remove(control); }
            internal void AddControl(Control control) { _dialogContent.Controls.Add(control); }
            /// <summary>
            /// Each override fills its matching base field with a right-side variant, in line with
            /// the Right docking position passed to the base constructor.
            /// </summary>
            public override void createFloatingCollapsed() { _floatingCollapsed = new FloatingCollapsedRight(this); }
            public override void createFloatingExpanded() { _floatingExpanded = new FloatingExpandedRight(this); }
            public override void createDockingCollapsed() { _dockedCollapsed = new DockedCollapsedRight(this); }
            public override void createDockingExpanded() { _dockedExpanded = new DockedExpandedRight(this); }

            protected override void OnLocationChanged(EventArgs e)
            {
                base.OnLocationChanged(e);
                Photo photo = PhotoController.Instance.GetActivePhoto();
                // Without an active photo there is no thumbnail to refresh.
                if (photo == null)
                    return;
                photo.RefreshThumbnail(true);
            }
            #endregion

        } // end of Window
        #endregion
    } // end of namespace BirdsEye
} // end of pelvavio.Controller

/*
 * Library-view move tool that turns a double click, or Return on the anchor node, into
 * ProcessDoubleClick on masters implementing ILibraryMaster. On hover it shows the cursor such a
 * master supplies. Duplication is switched off and moves are never committed.
 */
using System;
using System.Windows.Forms;
using Nevron.Diagram.WinForm;

namespace Jalmenex.ExternalInterfaces
{
    public sealed class NMyLibraryMoveTool : NLibraryMoveTool
    {
        public NMyLibraryMoveTool()
        {
            this.AllowDuplication = false;
        }
        public override bool ProcessDoubleClick(EventArgs e)
        {
            // Hit-tests around the mouse's device point with a tolerance of 1. Every hit item with
            // an ILibraryMaster is processed under a wait cursor, and the base handling still runs
            // afterwards.
            foreach (NLibraryViewItem item in Controller.View.HitTestViewContent(Controller.MouseInfo.DevicePoint, 1, null))
            {
                ILibraryMaster master = item.Master as ILibraryMaster;
                if (master != null)
                {
                    using (new WaitCursor(Controller.View))
                    {
                        master.ProcessDoubleClick();
                    }
                }
            }
            return base.ProcessDoubleClick(e);
        }
        public override bool ProcessKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Return acts only on the selection's anchor node and shows no wait cursor.
                var master = Controller.View.Selection.AnchorNode as ILibraryMaster;
                if (master != null)
                {
                    master.ProcessDoubleClick();
                }
            }
            return base.ProcessKeyDown(e);
        }
        public override bool ProcessMouseMove(MouseEventArgs e)
        {
            var cursor = Cursors.Default;
            foreach (NLibraryViewItem item in Controller.View.HitTestViewContent(Controller.MouseInfo.DevicePoint, 1, null))
            {
                var master = item.Master as ILibraryMaster;
                // The last hit item sets the cursor; when nothing is hit, the default cursor is
                // kept.
                cursor = (master != null) ? master.Cursor : Cursors.Default;
            }
            Controller.View.InteractivityManager.DefaultCursor = cursor;
            return base.ProcessMouseMove(e);
        }
        protected override void EndMove(bool saveChanges)
        {
            // Passes false whatever the caller asked for, so a drag in the library never saves its
            // changes.
            base.EndMove(false);
        }
    }
}

/*
 * Shows a wait cursor, on a given control or through Cursor.Current, until Dispose. A static flag
 * lets only the first live instance set and later restore the cursor.
 */
namespace Jalmenex.ExternalInterfaces {
  using System;
  using System.Windows.Forms;
  using Jalmenex.ExternalInterfaces.Properties;

  public class WaitCursor : IDisposable {
    readonly Control form;
    static bool isCreated;
    readonly bool created;

    public WaitCursor(Control form) {
      if (form.InvokeRequired) {
        throw new InvalidOperationException(Resources.WaitCursorCanNotCreate);
      }
      // A nested instance returns here with created false, so its Dispose changes nothing.
      if (isCreated) {
        return;
      }
      form.Cursor = Cursors.WaitCursor;
      isCreated = true;
      created = true;
      this.form = form;
    }

    public WaitCursor() {
      if (isCreated) {
        return;
      }
      Cursor.Current = Cursors.WaitCursor;
      isCreated = true;
      created = true;
    }
    
    #region IDisposable Members

    public void Dispose() {
      if (!created) {
        return;
      }
      // Clearing the flag lets a later instance show the wait cursor again.
      isCreated = false;
      if (form != null) {
        form.Cursor = Cursors.Default;
      }
      // The global cursor is reset only if it still shows the wait cursor.
      if (Equals(Cursor.Current, Cursors.WaitCursor)) {
        Cursor.Current = Cursors.Default;
      }
    }
    #endregion
  }
}

/*
 * Wraps a required Windows Forms owner window; a null owner throws ArgumentNullException at
 * construction.
 */
using System.Windows.Forms;

namespace Jalmenex.ExternalInterfaces.Interfaces {
    public class RebootRequest {
        public IWin32Window Owner { get; }

        public RebootRequest(IWin32Window owner) {
            Owner = owner ?? throw new System.ArgumentNullException(nameof(owner));
        }
    }
}

/*
 * Clears the data bindings of a control and every control nested under it when the container is
 * disposed, then lets the base container dispose its components.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Jalmenex.General
{
    public class ContainerThatFirstClearBindings : Container
    {
        private readonly Control _control;
        
        public ContainerThatFirstClearBindings(Control control)
        {
            _control = control ?? throw new ArgumentNullException(nameof(control));
        }

        protected override void Dispose(bool disposing)
        {
            // Bindings are cleared only on explicit disposal, and before base.Dispose, so they are
            // gone before any component in the container is disposed.
            if (disposing)
            foreach (Control control in SelfAndDescendants(_control).Concat(Enumerable.Repeat(_control, 1)))
            {
                control.DataBindings.Clear();
            }
            
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lazily walks the tree depth-first: the owner first, then each child's subtree in
        /// Controls order.
        /// </summary>
        internal static IEnumerable<T> SelfAndDescendants<T>(T owner) where T : Control
        {
            yield return owner;

            foreach (T child in owner.Controls.OfType<T>())
            {
                foreach (T descendant in SelfAndDescendants(child))
                {
                    yield return descendant;
                }
            }
        }
    }
}

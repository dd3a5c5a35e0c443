using System;
using System.Windows.Forms;

namespace Jalmenex.ExternalInterfaces
{
    /// <summary>
    /// The result event args
    /// </summary>
    public class ResultEventArgs : EventArgs
    {
        #region Fields
        private bool result = false;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the result.
        /// </summary>
        /// <value>The result.</value>
        public bool Result
        {
            // Read-only, so every handler of one event reads the same outcome and none can change
            // it for the others.
            get
            {
                return result;
            }
        } 
        #endregion
    }
}

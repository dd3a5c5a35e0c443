using System;

namespace Jalmenex.ExternalInterfaces
{
    /// <summary>
    /// The wizard event args
    /// </summary>
    public class WizardEventArgs : EventArgs
    {
        #region Fields
        bool isFinished = false;
        #endregion

        #region Properties
        /// <summary>
        /// Gets a value indicating whether this instance is finished.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is finished; otherwise, <c>false</c>.
        /// </value>
        public bool IsFinished
        {
            // True when the wizard was completed; false when it was closed before finishing.
            get
            {
                return isFinished;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="WizardEventArgs"/> class.
        /// </summary>
        /// <param name="isFinished">if set to <c>true</c> [is finished].</param>
        public WizardEventArgs(bool isFinished) 
        {
            // Fixed once here; with no setter, every subscriber sees the same value for the life
            // of the instance.
            this.isFinished = isFinished;
        } 
        #endregion
    }
}

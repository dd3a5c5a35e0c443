using System;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties
{
    /// <summary>
    /// Carries the value a property had before an edit. By default the change is recorded in
    /// history but does not affect the program.
    /// </summary>
    public class PropertyValueEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the old value.
        /// </summary>
        /// <value>The old value.</value>
        public object OldValue { get; }
        /// <summary>
        /// Gets a value indicating whether [affects history].
        /// </summary>
        /// <value><c>true</c> if [affects history]; otherwise, <c>false</c>.</value>
        public bool AffectsHistory { get; }
        /// <summary>
        /// Gets a value indicating whether [affects program].
        /// </summary>
        /// <value><c>true</c> if [affects program]; otherwise, <c>false</c>.</value>
        public bool AffectsProgram { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyValueEventArgs"/> class.
        /// </summary>
        public PropertyValueEventArgs(object oldValue, bool affectsHistory = true, bool affectsProgram = false)
        {
            this.OldValue = oldValue;
            this.AffectsHistory = affectsHistory;
            this.AffectsProgram = affectsProgram;
        }
    }
}

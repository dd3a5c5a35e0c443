using System;
using System.Windows.Forms;

namespace Jalmenex.ExternalInterfaces
{
    /// <summary>
    /// Command bar manager
    /// </summary>
    public interface ICommandBarsManager
    {
        /// <summary>
        /// Raised when a command has focus by the user.
        /// </summary>
        event EventHandler<ObjectEventArgs> FindFocusedCommand;
    }

#if TYPECALIBRATION_COPY // a shorter copy of 014's Jalmenex.General.TypeCalibration, which is built (README)
    public enum TypeCalibration
    {
        /// <summary>
        /// Keep first so it equals zero and default(TypeCalibration) reads as None.
        /// </summary>
        None,
        PR114
    }
#endif
}

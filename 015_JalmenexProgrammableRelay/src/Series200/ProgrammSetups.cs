/*
 * Holds a container's code size, priority and period. All three are value types, so the memberwise
 * copy in Clone gives an independent object.
 */
using System;

namespace Jalmenex.ProgrammableRelay.Series200
{
    [Serializable]
    public sealed class ProgrammSetups : ICloneable
    {
        public byte CodeSize { get; set; }
        public byte Priority { get; set; }
        public int Period { get; set; }

        #region Implementation of ICloneable

        public object Clone()
        {
            return MemberwiseClone();
        }

        #endregion
    }
}

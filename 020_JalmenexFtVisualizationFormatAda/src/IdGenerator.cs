/*
 * Hands out consecutive 16-bit ids from one counter and refuses further ids once the configured
 * maximum has been issued.
 */
using System;
using Jalmenex.FtVisualizationFormatAdapter.Interfaces;

namespace Jalmenex.FtVisualizationFormatAdapter
{
    public class IdGenerator : IIdGenerator
    {
        ushort _id16;
        readonly ushort _id16Max;
        bool _id16Overflow;
        public IdGenerator(UInt16 id16Start = 0, UInt16 id16End = UInt16.MaxValue)
        {
            this._id16 = id16Start;
            this._id16Max = id16End;
            this._id16Overflow = false;
        }

        public ushort GetUInt16Id()
        {            
            if (_id16Overflow)
            {
                throw new ArgumentOutOfRangeException();
            }
            // Pre-increment, so the first id is start + 1: with start 0 and end 3 the calls return
            // 1, 2 and 3, and the fourth call throws.
            _id16++;
            // The maximum itself is still returned; the flag only blocks the call after it.
            if (_id16 == this._id16Max)
            {
                this._id16Overflow = true;
            }
            return this._id16;
        }

        /// <summary>
        /// Resets the counter and the overflow flag, the counter always to zero rather than the
        /// constructor's start value.
        /// </summary>
        public void Reset16Id()
        {
            _id16 = 0;
            _id16Overflow = false;
        }
    }
}

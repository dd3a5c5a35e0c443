using System.Collections.Generic;

namespace Jalmenex.ProgrammableRelay.Interfaces
{
    public interface IConstantManager
    {
        /// <summary>
        /// Write data to global bingo.
        /// </summary>
        /// <param name="data">Data to write to bingo.</param>
        void Write(IList<byte> data);

        /// <summary>
        /// Returns the last id handed out.
        /// </summary>
        uint GetLastId();
    }
}

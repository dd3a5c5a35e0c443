/*
 * Holds the read and write function lists of a Modbus master, and each list getter creates an
 * empty list on its first read.
 */
using System.Collections.Generic;

namespace Jalmenex.ProgrammableRelay
{
    public sealed class MasterModbus
    {
        
        public int MaxRequestCount { get; set; } = -1;
        
        private List<Rs485ReadFunction> _readFunctions;
        public List<Rs485ReadFunction> ReadFunctions
        {
            get => _readFunctions ?? (_readFunctions = new List<Rs485ReadFunction>());
            set => _readFunctions = value;
        }

        private List<Rs485WriteFunction> _writeFunctions;
        public List<Rs485WriteFunction> WriteFunctions
        {
            get => _writeFunctions ?? (_writeFunctions = new List<Rs485WriteFunction>());
            set => _writeFunctions = value;
        }

        public bool IsSupported()
        {
            // Checks the backing fields, so merely reading the properties, which creates empty
            // lists, does not make this true; one non-empty list is enough.
            return (_readFunctions != null && _readFunctions.Count > 0) ||
                   (_writeFunctions != null && _writeFunctions.Count > 0);
        }
    }
}

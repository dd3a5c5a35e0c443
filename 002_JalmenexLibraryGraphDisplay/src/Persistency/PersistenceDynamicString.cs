/*
 * Serializable pairing of an unsigned variable value with a string.
 */
using System;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
    [Serializable]
	internal class PersistenceDynamicString
	{
		public uint VariableValue  { get; set; }
		public string Value { get; set; }
    }
}

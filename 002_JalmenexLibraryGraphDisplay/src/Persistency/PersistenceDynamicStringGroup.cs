/*
 * Serializable array of dynamic strings, each pairing a value with text.
 */
using System;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
    [Serializable]
    internal class PersistenceDynamicStringGroup
    {
		public PersistenceDynamicString[] Strings { get; set; }
    }
}

/*
 * Serializable enum value, stored as an int together with its type name.
 */
using System;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
    [Serializable]
	internal class PersistenceEnum
	{
		public int Value { get; set; }
		public string EnumType { get; set; }
    }
}

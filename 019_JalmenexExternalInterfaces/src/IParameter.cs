/*
 * Describes one named parameter whose current and default values are strings, with its Type, an
 * error text, access flags, an optional index, and a ValueChanged event.
 */
using System;

namespace Jalmenex.ExternalInterfaces
{
	public interface IParameter
	{
		event EventHandler ValueChanged;

		ushort HashCode { get; }
		string Name { get; }
		string Value { get; set; }
		string DefaultValue { get; set; }
		Type TypeParameter { get; }
		string Error { get; }
		//для void* получения указателя
		bool HasIndex { get; }
		int Index { get; }
		bool ReadOnly { get; }
		bool WriteOnly { get; set; }
	}
}

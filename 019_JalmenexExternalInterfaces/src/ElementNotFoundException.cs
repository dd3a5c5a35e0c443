/*
 * Exception created with or without a message; it adds no data of its own.
 */
using System;

namespace Jalmenex.ExternalInterfaces
{
	public class ElementNotFoundException : Exception
	{
		public ElementNotFoundException()
		{
		}

		public ElementNotFoundException(string message) : base(message)
		{
		}
	}
}

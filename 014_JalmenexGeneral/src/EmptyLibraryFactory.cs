/*
 * Null-object ILibraryFactory whose initialization does nothing, shared through a single static
 * instance.
 */
using System;
using Jalmenex.General.Interfaces;

namespace Jalmenex.General
{
	public class EmptyLibraryFactory : ILibraryFactory
	{
		public static ILibraryFactory Instance { get { return _instance; } }

		/// <summary>
		/// A private constructor keeps the static instance as the only object of this type.
		/// </summary>
		private EmptyLibraryFactory() { }

		private static readonly ILibraryFactory _instance = new EmptyLibraryFactory();

		#region ILibraryFactory members

		/// <summary>
		/// Ignores both arguments, including null ones.
		/// </summary>
		public void InitializeLibrary(IDocumentContainerWithLibraryComponents documentContainer, Type typeLibraryDocument)
		{
		}

		#endregion
	}
}

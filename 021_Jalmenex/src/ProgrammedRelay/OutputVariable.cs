/*
 * Marks a user variable as an output. Its constructors just forward to UserVariable and add
 * nothing.
 */
using System;

namespace Jalmenex.ProgrammedRelay
{
	/// <summary>
	/// Выходная переменная типа r1-r16
	/// </summary>
	[Serializable]
	public class OutputVariable: UserVariable
	{
		#region Constructor
		public OutputVariable()
		{}
		
		public OutputVariable(string index, string name, string comment):
			base(index, name, comment)
		{}
		#endregion
	}
}

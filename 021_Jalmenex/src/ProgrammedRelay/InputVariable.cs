/*
 * Marks a user variable as an input. Both constructors forward to UserVariable and add no state of
 * their own.
 */
using System;

namespace Jalmenex.ProgrammedRelay
{
	/// <summary>
	/// Входная переменная типа F1-F15
	/// </summary>
	[Serializable]
	public class InputVariable: UserVariable
	{
		#region Constructor
		public InputVariable()
		{}
		
		public InputVariable(string index, string name, string comment):
			base(index, name, comment)
		{}
		#endregion
	}
}

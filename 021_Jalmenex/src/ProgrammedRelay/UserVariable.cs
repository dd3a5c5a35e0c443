/*
 * Stores an index, a display name and a comment for one relay variable. The DisplayName and
 * ReadOnly attributes label its properties for a property grid, and the parameterless constructor
 * allows creation before any values are set.
 */
using System;
using System.ComponentModel;

namespace Jalmenex.ProgrammedRelay
{
	/// <summary>
	/// Входная переменная пользователя
	/// </summary>
	[Serializable]
	public class UserVariable
	{
		#region Fields
		protected string index;
		protected string name;
		private string comment;
		#endregion
		
		#region Properties
		[DisplayName("№")]
		[ReadOnly(true)]
		public string Index {
			get { return index; }
			set { index = value; }
		}
		[DisplayName("Имя")]
		public string Name {
			get { return name; }
			set { name = value; }
		}
		[DisplayName("Комментарий")]
		public string Comment {
			get { return comment; }
			set { comment = value; }
		}
		#endregion
		
		#region Constructor
		public UserVariable(string index, string name, string comment)
		{
			this.index = index;
			this.name = name;
			this.comment = comment;
		}
		
		public UserVariable ()
		{}
		#endregion
		
		#region Public Methods
		/// <summary>
		/// A null or empty name gives the index alone. Otherwise the index is followed by the
		/// quoted name, so F1 named Pump gives F1 - "Pump".
		/// </summary>
		public override string ToString()
		{
			if(name != null && name != string.Empty)
				return string.Format("{0} - \"{1}\"", index, name);
			return index;
		}
		#endregion
	}
}

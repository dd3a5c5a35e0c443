/*
 * Holds one named chain and its input and output variables, which sit as values in two hashtables
 * that this class itself never fills. Each read of Input or Output rebuilds a display string from
 * those values, sorted by variable index. It also carries a form reference and a cell style for
 * the grid row that shows the chain.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Jalmenex.ProgrammedRelay
{
	public class Logic
	{
		#region Fields
		internal Hashtable listInput = new Hashtable();
		internal Hashtable listOutput = new Hashtable();
		
		private int index;
		private string name;
		private LogicForm formLogic;
		private DataGridViewCellStyle styleRow = new DataGridViewCellStyle();
		#endregion
		
		#region Properties
		[DisplayName("№")]
		[ReadOnly(true)]
		public int Index {
			get { return index; }
			set { index = value; }
		}
		[DisplayName("Имя цепи")]
		[ReadOnly(false)]
		public string Name {
			get { return name; }
			set { name = value; }
		}
		[DisplayName("Входы")]
		public string Input
		{
			get {return BuildVariableList(listInput.Values);}
		}
		[DisplayName("Выходы")]
		public string Output
		{
			get {return BuildVariableList(listOutput.Values);}
		}
		
		internal LogicForm FormLogic {
			get { return formLogic; }
			set { formLogic = value; }
		}
		internal DataGridViewCellStyle StyleRow {
			get { return styleRow; }
			set { styleRow = value; }
		}
		#endregion
		
		#region Constructor
		public Logic(string name)
		{
			this.name = name;
		}
		#endregion
		
		#region Private Methods
		/// <summary>
		/// Преобразует коллекцию объектов UserVariable в читаемую строку
		/// </summary>
		private static string BuildVariableList(ICollection collection) {
			// Keys use the default string order rather than numeric order, so indices F1, F10 and
			// F2 come out in exactly that order. A repeated index keeps only the last variable.
			SortedDictionary<string, UserVariable> sortedList = new SortedDictionary<string, UserVariable>();
			
			foreach(UserVariable variable in collection)
				if(variable != null) sortedList[variable.Index] = variable;
			
			string result = String.Empty;
			foreach(UserVariable variable in sortedList.Values)
				result += variable.Index + ", ";
			// Strips the trailing separator, so F1 and F2 give "F1, F2". An empty or all-null
			// collection gives an empty string.
			return result.TrimEnd(',', ' ');
		}
		#endregion
	}
}

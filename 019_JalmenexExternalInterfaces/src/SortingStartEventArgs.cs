/*
 * Data for a grid sort that is about to start: the column and sort direction, fixed when created,
 * plus a Handled flag that can be set.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Jalmenex.ExternalInterfaces.Properties;

public class SortingStartEventArgs
{
	public DataGridViewColumn Column { get; }
	public ListSortDirection Direction { get; }
	public bool Handled { get; set; }

	public SortingStartEventArgs(DataGridViewColumn column, ListSortDirection direction)
	{
		Column = column;
		Direction = direction;
	}
}

/*
 * Checks that when a SortingStart handler marks a sort as handled, the grid still reports that
 * column and direction as its sort, including the header's glyph.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Jalmenex.ExternalInterfaces;

namespace Jalmenex.Tests.ExternalInterfaces
{
    public class NDataGridViewDragDropTests
    {
        [Fact]
        public void A_sort_that_a_handler_takes_over_is_shown_as_the_grids_sort()
        {
            using (var grid = new NDataGridViewDragDrop())
            {
                grid.Columns.Add("Register", "Register");
                grid.Columns.Add("Name", "Name");
                SortingStartEventArgs started = null;
                // The handler records its arguments and takes the sort over by setting Handled.
                grid.SortingStart += (sender, args) => (started = args).Handled = true;

                // The grid is unbound and has no rows, so only the grid's sort state is checked.
                grid.Sort(grid.Columns[1], ListSortDirection.Descending);

                Assert.Same(grid.Columns[1], started.Column);
                Assert.Same(grid.Columns[1], grid.SortedColumn);
                Assert.Equal(SortOrder.Descending, grid.SortOrder);
                Assert.Equal(SortOrder.Descending, grid.Columns[1].HeaderCell.SortGlyphDirection);
            }
        }
    }
}

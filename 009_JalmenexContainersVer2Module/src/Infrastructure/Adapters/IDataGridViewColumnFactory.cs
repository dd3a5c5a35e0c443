/*
 * Builds the grid's name, value and variable columns; only the variable column takes the logic
 * context adapter.
 */
using System.Windows.Forms;

namespace Jalmenex.ContainersVer2Module.Infrastructure.Adapters
{
    public interface IDataGridViewColumnFactory
    {
        DataGridViewColumn CreateNameColumn();
        DataGridViewColumn CreateValueColumn();
        DataGridViewColumn CreateVariableColumn(ApplicationLayer.ILogicContextAdapter programRelayContextAdapter);
    }
}

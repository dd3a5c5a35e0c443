/*
 * Builds the three grid columns of a parameter list. Each column is bound through DataPropertyName
 * to one ParameterViewModel property and named after it. Its header comes from that property's
 * DisplayName attribute, read by GetDisplayName. The name and value columns wrap the custom cells
 * that decide how editing works. The variable column gets a presenter factory built from the logic
 * context adapter passed in.
 */
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Jalmenex.ContainersVer2Module.Infrastructure.Adapters;
using Jalmenex.ContainersVer2Module.ApplicationLayer;
using Jalmenex.ContainersVer2Module.PresentationLayer;
using Jalmenex.ExternalInterfaces;

namespace Jalmenex.ContainersVer2Module.Infrastructure.Details;

/// <summary>
///   Фабрика, предназначенная для создания колонок <see cref="DataGridView" />
/// </summary>
public sealed class DataGridViewColumnFactory : IDataGridViewColumnFactory
{
    #region IDataGridViewColumnFactory Members

    public DataGridViewColumn CreateNameColumn()
    {
        string propertyName = nameof(ParameterViewModel.UnitName);
        // FillWeight 150, against the default of 100, gives this column one and a half times the
        // width share of a default column when the grid fills its width.
        var nameColumn = new DataGridViewColumn(new ParameterUnitNameCell())
        {
            DefaultCellStyle =
            {
                Alignment = DataGridViewContentAlignment.MiddleLeft,
            },
            FillWeight = 150,
            DataPropertyName = propertyName,
            Name = propertyName,
            HeaderText = GetDisplayName(propertyName),
        };

        return nameColumn;
    }

    public DataGridViewColumn CreateValueColumn()
    {
        string propertyName = nameof(ParameterViewModel.Value);
        var valueColumn = new DataGridViewColumn(new ParameterValueCell())
        {
            DefaultCellStyle =
            {
                Alignment = DataGridViewContentAlignment.MiddleCenter,
            },
            DataPropertyName = propertyName,
            Name = propertyName,
            HeaderText = GetDisplayName(propertyName),
        };

        return valueColumn;
    }

    public DataGridViewColumn CreateVariableColumn(ILogicContextAdapter programRelayContextAdapter)
    {
        string propertyName = nameof(ParameterViewModel.BindingVariable);
        // The presenter factory goes to the column, while CellTemplate sets the cell type each row
        // gets, and SortMode Automatic lets a header click sort this column.
        var variableColumn = new VariableDescriptorColumn(new LabelButtonEditingPresenterFactory(programRelayContextAdapter))
        {
            DefaultCellStyle =
            {
                Alignment = DataGridViewContentAlignment.MiddleCenter,
            },
            DataPropertyName = propertyName,
            Name = propertyName,
            HeaderText = GetDisplayName(propertyName),
            SortMode = DataGridViewColumnSortMode.Automatic,
            CellTemplate = new VariableDescriptorCell(),
        };

        return variableColumn;
    }

    #endregion

    private static string GetDisplayName(string propertyName)
    {
        // GetProperty returns null for a name with no public property, and a property without the
        // attribute also yields null here, so in either case the header falls back to the raw
        // name: "Value" stays "Value".
        PropertyInfo? property = typeof(ParameterViewModel).GetProperty(propertyName);
        var displayNameAttribute = property?.GetCustomAttributes(true).OfType<DisplayNameAttribute>().FirstOrDefault();

        return displayNameAttribute == null ? propertyName : displayNameAttribute.DisplayName;
    }
}

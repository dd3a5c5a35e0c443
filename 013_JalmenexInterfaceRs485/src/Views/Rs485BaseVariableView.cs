using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Jalmenex.ExternalInterfaces;
using Jalmenex.InterfaceRs485.Presenters;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.InterfaceRs485.Views;

/// <summary>
/// Settings panel of the variable selected in the device's table; the master and slave panels bind
/// their controls to the presenter.
/// </summary>
public class Rs485BaseVariableView : UserControl
{
    protected readonly Rs485VariablePresenter _presenter;

    internal Rs485VariablePresenter Presenter => _presenter;

    /// <for winform designer>
    public Rs485BaseVariableView()
    {
    }

    internal Rs485BaseVariableView(Rs485VariablePresenter presenter)
    {
        _presenter = presenter;
    }

    /// <summary>
    /// Items follow the key order of the dictionary, which TypeVariableSelectedIndex counts in.
    /// </summary>
    protected static void FillTypeComboBox(NComboBox comboBox, Dictionary<VariableType, string> variableTypes)
    {
        comboBox.Items.AddRange(variableTypes.Select(item => new NListBoxItem { Text = item.Value, Tag = item.Key }));
    }
}

/*
 * Builds the presentation of one parameter catalog for a grid. At construction it wraps each of
 * the model's parameters in a ParameterViewModel that shares the container name, model, logic
 * adapter and value updater. It also creates a ParameterListViewModel titled with the catalog's
 * display name. GetColumns supplies the grid columns, and only the variable column receives the
 * adapter. UpdateParameters refreshes every row and then re-announces the selected parameter's
 * attribute text.
 */
using System.Windows.Forms;
using Jalmenex.ContainersVer2Module.ApplicationLayer;
using Jalmenex.ContainersVer2Module.Entities;
using Jalmenex.DeviceContainersVer2.Entities;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;

namespace Jalmenex.ContainersVer2Module.Infrastructure.Adapters
{
    public class ParameterListPresenter : IParameterListPresenter
    {
        private readonly ParametersCatalogModel _model;
        private readonly string _containerName;
        private readonly ILogicContextAdapter _programRelayContextAdapter;

        public SourceList<ParameterViewModel> ParameterViewModels { get; }

        public ParameterListViewModel ParameterListViewModel { get; }

        public ParameterListPresenter(ParametersCatalogModel model, string containerName,
            ILogicContextAdapter programRelayContextAdapter, IContainerParameterUpdater parameterValueUpdater)
        {
            _model = model;
            _containerName = containerName;
            _programRelayContextAdapter = programRelayContextAdapter;
            ParameterListViewModel = new ParameterListViewModel(model.Catalog.DisplayName);

            ParameterViewModels = new SourceList<ParameterViewModel>(model.GetParameters().Select(item =>
                CreateParameterViewModel(item, model, parameterValueUpdater)));
        }

        public IModelInfo GetModelInfo()
        {
            // The model itself is returned, seen through its IModelInfo interface.
            return _model;
        }

        public IEnumerable<DataGridViewColumn> GetColumns(IDataGridViewColumnFactory columnFactory)
        {
            // The yield order fixes the column order: name, value, variable. The factory is only
            // called when the caller enumerates the result.
            yield return columnFactory.CreateNameColumn();
            yield return columnFactory.CreateValueColumn();
            yield return columnFactory.CreateVariableColumn(_programRelayContextAdapter);
        }

        internal void UpdateParameters()
        {
            foreach (ParameterViewModel parameterViewModel in ParameterViewModels)
            {
                parameterViewModel.UpdateData();
            }
            // This runs after the rows are refreshed, so the attribute text is rebuilt from their
            // new data.
            ParameterListViewModel.UpdateAttributesValueText();
        }

        private ParameterViewModel CreateParameterViewModel(Parameter parameter,
            ParametersCatalogModel model, IContainerParameterUpdater updater)
        {
            // EnumValuePointer parameters get null here. Other parameters look up their string by
            // StringNumber with surrounding double quotes trimmed, so "\"Mode\"" becomes Mode. A
            // missing string stays null.
            string enumItemText = parameter.DisplayType.Type != typeof(Jalmenex.DeviceContainersVer2.ValueObjects.EnumValuePointer) ? 
                model.GetStringByNumber(parameter.StringNumber)?.Trim('\"') : null;
            // The parameter's current Value becomes the view model's starting value.
            return new ParameterViewModel(parameter, _containerName, model, _programRelayContextAdapter,
                updater, model.DeviceInstanceUId, enumItemText, parameter.Value);
        }
    }
}

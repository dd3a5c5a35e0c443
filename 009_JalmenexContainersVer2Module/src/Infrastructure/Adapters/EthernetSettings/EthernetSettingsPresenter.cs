/*
 * Drives the Ethernet settings parameter list. It fills an observable list with one view model per
 * parameter, supplies the name, value and variable grid columns, and runs device reads and writes
 * through the read and write services, keeping the read/write button disabled while they run. The
 * write path goes through an apply-settings service built on the logic context adapter and the
 * container repository. Commit saves the model's current catalog through the repository, and each
 * parameter view model takes its container name from a fresh repository load.
 */
using Jalmenex.ContainersVer2Module.ApplicationLayer;
using Jalmenex.ContainersVer2Module.ApplicationLayer.EthernetSettings;
using Jalmenex.ContainersVer2Module.DomainLayer;
using Jalmenex.ContainersVer2Module.DomainLayer.EthernetSettings;
using Jalmenex.ContainersVer2Module.Entities;
using Jalmenex.DeviceContainersVer2.Entities;
using Jalmenex.DeviceContainersVer2;
using Jalmenex.DeviceContainersVer2.ValueObjects;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.ContainersVer2;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Jalmenex.ContainersVer2Module.Infrastructure.Adapters.EthernetSettings
{
    public class EthernetSettingsPresenter
        : IParameterListPresenter,
        ICommitUserChanges,
        IEthernetSettingsPresenter
    {
        private readonly ParametersCatalogModel _model;
        private readonly ILogicContextAdapter _logicContextAdapter;
        private readonly IContainerParameterUpdater _parameterUpdater;
        private readonly IEthernetContainerRepository _ethernetContainerRepo;
        private readonly ReadParametersService _readParametersService;
        private readonly WriteParametersService _writeParametersService;

        public EthernetSettingsPresenter(
            ParametersCatalogModel model,
            ILogicContextAdapter programRelayContextAdapter,
            IContainerParameterUpdater parameterUpdater,
            IEthernetContainerRepository ethernetContainerRepo,
            DeviceDescription deviceDescription)
        {
            _model = model;
            _logicContextAdapter = programRelayContextAdapter;
            // Only the parameter updater is null-checked here; the other dependencies are stored
            // as given.
            _parameterUpdater = parameterUpdater
                ?? throw new ArgumentNullException(nameof(parameterUpdater));
            _ethernetContainerRepo = ethernetContainerRepo;

            var findApplyParameterService = new FindApplyParameterService();
            uint? applyParameterUniqueId = findApplyParameterService.FindByDeviceDescription(deviceDescription);

            this.ParameterListViewModel = new ParameterListViewModel(Properties.Resources.EthernetSettingsTreeNodeText);
            // The note is set only when the device description yields no apply parameter; when one
            // is found, the note stays null.
            this.ParameterListViewModel.ImportantNote = applyParameterUniqueId == null 
                ? Properties.Resources.EthernetSettings_ImportantNote 
                : null;

            this.ParameterViewModels = new SourceList<ParameterViewModel>();

            _readParametersService = new ReadParametersService();
            _writeParametersService = new WriteParametersService(
                new ApplySettingsService(
                    deviceDescription.DeviceFamily as ContainersVer2System,
                    _logicContextAdapter, 
                    _ethernetContainerRepo, 
                    new FindDescriptorSectionService(),
                    new FindPropertySectionService()));
        }

        public SourceList<ParameterViewModel> ParameterViewModels { get; }
        public ParameterListViewModel ParameterListViewModel { get; }

        public IModelInfo GetModelInfo()
        {
            return _model;
        }

        public IEnumerable<DataGridViewColumn> GetColumns(IDataGridViewColumnFactory columnFactory)
        {
            yield return columnFactory.CreateNameColumn();
            yield return columnFactory.CreateValueColumn();
            yield return columnFactory.CreateVariableColumn(_logicContextAdapter);
        }

        public void ShowParameters(
            IEnumerable<Parameter> parameters)
        {
            // Clearing first leaves the list holding exactly the passed parameters, in their
            // order, after each call.
            this.ParameterViewModels.Clear();
            foreach (var parameter in parameters)
            {
                this.ParameterViewModels.Add(CreateParameterViewModel(parameter, _model, _parameterUpdater));
            }
        }

        internal async Task ReadParameters()
        {
            try
            {
                // The button stays disabled for the whole await. The finally block re-enables it
                // even when reading throws, and the exception still reaches the caller.
                ParameterListViewModel.ReadWriteButtonEnabled = false;
                await _readParametersService.ReadFromCatalog(_model, _logicContextAdapter, this);
            }
            finally
            {
                ParameterListViewModel.ReadWriteButtonEnabled = true;
            }
        }

        internal async Task WriteParameters(IWin32Window owner)
        {
            try
            {
                // As with reading, the button is disabled during the write and re-enabled in
                // finally; the owner window goes to the write service.
                ParameterListViewModel.ReadWriteButtonEnabled = false;
                await _writeParametersService.WriteFromCatalog(_model, _logicContextAdapter, owner);
            }
            finally
            {
                ParameterListViewModel.ReadWriteButtonEnabled = true;
            }
        }

        public void Commit()
        {
            // Stores the catalog the model holds at this moment, as differences from the
            // container's original description.
            _ethernetContainerRepo.StoreByParameterCatalog(_model.Catalog);
        }

        public void UpdateParameterViewModels(IEnumerable<Parameter> parameters)
        {
            // Refreshes each view model already in the list; the list itself is not rebuilt.
            foreach (var item in this.ParameterViewModels)
            {
                item.UpdateData();
            }
        }

        private ParameterViewModel CreateParameterViewModel(Parameter parameter, ParametersCatalogModel model, IContainerParameterUpdater updater)
        {
            // Unit text is looked up only for non-enum parameters, by string number, with
            // surrounding double quotes trimmed; a quoted ms becomes ms. A negative string number
            // gives a null unit.
            var unit = parameter.DisplayType.Type != typeof(EnumValuePointer)
                   ? model.GetStringByNumber(parameter.StringNumber)?.Trim('"') : null;
            return new ParameterViewModel(
                parameter, _ethernetContainerRepo.Load()?.GetContainerName() ?? throw new InvalidOperationException(),
                model, 
                _logicContextAdapter, 
                updater, 
                model.DeviceInstanceUId,
                unit, 
                parameter.Value);
        }
    }
}

/*
 * Instantiates every stored device template as a new device on the interface model. Add walks the
 * templates from the repository and creates a device for each through the interface model. It then
 * registers a copy of each template variable, bound to that new device, with the host's variable
 * controller, and passes the device to the caller's addDevice callback.
 */
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.InterfaceRs485.Models;
using System;
using System.Collections.Generic;

namespace Jalmenex.InterfaceRs485.Application;

internal sealed class AddDeviceTemplateService
{
    private readonly IDeviceTemplateRepository _deviceTemplateRepository;
    private readonly INodeContainerFactory _deviceNodeContainerFactory;
    private readonly IModuleInterfaceHost _host;
    private readonly BaseInterfaceRs485Model _model;

    public AddDeviceTemplateService(
        IDeviceTemplateRepository deviceTemplateRepository,
        INodeContainerFactory deviceNodeContainerFactory,
        IModuleInterfaceHost host,
        BaseInterfaceRs485Model model)
    {
        _deviceTemplateRepository = deviceTemplateRepository ?? throw new ArgumentNullException(nameof(deviceTemplateRepository));
        _deviceNodeContainerFactory = deviceNodeContainerFactory ?? throw new ArgumentNullException(nameof(deviceNodeContainerFactory));
        _host = host ?? throw new ArgumentNullException(nameof(host));
        _model = model ?? throw new ArgumentNullException(nameof(model));
    }

    public void Add(Func<int, bool> isInterfaceValid, Action<BaseRs485DeviceModel, IVariableCollectionController> addDevice)
    {
        IEnumerable<BaseRs485DeviceModel> deviceModels = _deviceTemplateRepository.LoadAll();
        IVariableCollectionController variableController = _host.GetVariableCollectionController();

        // isInterfaceValid receives the interface's current child count before each template. When
        // it returns false, Add stops: templates already processed stay added and the rest are
        // skipped.
        foreach (var deviceModel in deviceModels)
        {
            // Check slot available
            if (!isInterfaceValid(_model.GetModelChildren().Count))
                return;

            BaseRs485DeviceModel newDeviceModel = _model.CreateDeviceModel(deviceModel, _deviceNodeContainerFactory);
            // Variables are registered before addDevice runs. Each cast needs the template
            // variable to be an Rs485VariableModel, otherwise InvalidCastException ends the loop.
            foreach (var variableInfo in deviceModel.GetDeviceVariables())
            {
                variableController.AddVariableDescriptorFromModel(
                    newDeviceModel,
                    new Rs485VariableModel((Rs485VariableModel)variableInfo, newDeviceModel));
            }

            addDevice(newDeviceModel, variableController);
        }
    }
}

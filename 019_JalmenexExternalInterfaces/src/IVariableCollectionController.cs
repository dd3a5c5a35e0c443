/*
 * Controller for the network variable collection: it adds and removes devices, interfaces and
 * variables, and answers whether a variable's type may change.
 */
using System;
using System.Collections.Generic;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ProgrammableRelay;
using Nevron.UI.WinForm.Controls;

namespace Jalmenex.ExternalInterfaces
{

    public interface IVariableCollectionController
    {
        Jalmenex.General.Result<bool> RemoveVariable(IRs485VariableInfo variableModel);
        /// <summary>
        /// Builds a descriptor for a Modbus variable of the given device, adds it and returns it.
        /// </summary>
        IVariableDescriptor AddVariableDescriptorFromModel(IModbusDevice deviceInfo, IModbusDeviceVariable variableModel);
        void AddDeviceInfo(IModelInfo deviceModel);
        void RemoveDeviceInfo(IRs485DeviceInfo deviceInfo);
        void AddInterfaceInfo(IModelInfo interfaceModel);
        void RemoveInterfaceInfo(IModelInfo interfaceModel);
        /// <summary>
        /// The variable is named by its Guid and checked against the requested new type.
        /// </summary>
        bool CanChangeTypeVariable(Guid variableId, VariableType newType);
        IEnumerable<IModelInfo> GetDeviceSettingModels();
    }
}

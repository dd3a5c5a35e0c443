/*
 * Builds the node container for an RS-485 device. The model and host are cast to
 * BaseRs485DeviceModel and IModuleInterfaceHost and wrapped in an Rs485DevicePresenter. The result
 * is a master view when the device model is in Master mode, otherwise a slave view.
 */
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.InterfaceRs485.Models;
using Jalmenex.InterfaceRs485.Presenters;
using Jalmenex.InterfaceRs485.Views;
using System;

namespace Jalmenex.InterfaceRs485
{
	[Serializable]
	public sealed class Rs485DevicePresenterFactory : INodeContainerFactory
	{
		public INodeContainer CreateNodeContainer(IModelInfo model, IModuleHost moduleInterfaceHost)
		{
			BaseRs485DeviceModel rs485DeviceModel = (BaseRs485DeviceModel)model;
			Rs485DevicePresenter presenter = new Rs485DevicePresenter(rs485DeviceModel, (IModuleInterfaceHost)moduleInterfaceHost);

            if (rs485DeviceModel.Mode == Rs485Mode.Master)
            {
            	return new Rs485MasterDeviceView(presenter);
            }

            return new Rs485SlaveDeviceView(presenter);
        }
	}
}

/*
 * Builds the RS-485 node container. It checks both arguments, then creates the view from the
 * host's device description and passes it to a new InterfaceRs485Presenter with the model, the
 * host and helper services.
 */
using System;
using InterfaceRs485.Views;
using Jalmenex.InterfaceRs485.Details;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.InterfaceRs485.Models;
using Jalmenex.InterfaceRs485.Presenters;

namespace Jalmenex.InterfaceRs485;

[Serializable]
public sealed class InterfaceRs485PresenterFactory:INodeContainerFactory
{
	public Jalmenex.ExternalInterfaces.Interfaces.INodeContainer CreateNodeContainer(Jalmenex.ExternalInterfaces.IModelInfo model,Jalmenex.ExternalInterfaces.Interfaces.IModuleHost moduleInterfaceHost)
	{
		if(model==null) throw new ArgumentNullException(nameof(model));
		if(moduleInterfaceHost==null) throw new ArgumentNullException(nameof(moduleInterfaceHost));
		var view=new Interface485View(moduleInterfaceHost.GetDeviceDescription());
		// The casts throw InvalidCastException unless the model is a BaseInterfaceRs485Model and
		// the host an IModuleInterfaceHost. The file dialog is bound to the new view.
		return new InterfaceRs485Presenter((BaseInterfaceRs485Model)model,new Rs485DevicePresenterFactory(),view,(IModuleInterfaceHost)moduleInterfaceHost,new ShowOpenFileDialog(view),new ReadDeviceTemplateFromFileService());
	}
}

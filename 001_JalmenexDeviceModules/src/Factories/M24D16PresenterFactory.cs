/*
 * Builds the presenter for an M24D16 device module, joining the model given at construction with
 * the host passed when a node container is requested.
 */
using Jalmenex.DeviceModules.Presenters;
using Jalmenex.DeviceModules.Models;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using System;

namespace Jalmenex.DeviceModules.Factories
{
	[Serializable]
	internal sealed class M24D16PresenterFactory : INodeContainerFactory
	{
		private readonly M24D16Model _model;

		public M24D16PresenterFactory(M24D16Model model)
		{
			_model = model;
		}

		public INodeContainer CreateNodeContainer(IModelInfo model, IModuleHost deviceModuleHost)
		{
			// Hosts that lack IDeviceModuleHost are rejected because the presenter needs that
			// interface.
			if (!(deviceModuleHost is IDeviceModuleHost)) {
				throw new NotSupportedException("Хост должен реализовывать интерфейс IDeviceModuleHost.");
			}
			return new M24D16Presenter(_model, (IDeviceModuleHost)deviceModuleHost);
		}
	}
}

/*
 * Plugs the RS-485 interface into the module host by building interface models through the model
 * factory, registering them with the host's variable collection controller and creating their node
 * containers. CreateDefaultInterface takes a free slot from the host and registers a new interface
 * model for that slot. It then registers a device, created from that model under the self name.
 * CreateNodeContainer registers an existing model, builds its presenter and adds the self device.
 * CreateModel only builds a model for a given slot.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.BoundaryObjects;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.InterfaceRs485.Factories;
using Jalmenex.InterfaceRs485.Presenters;

namespace Jalmenex.InterfaceRs485
{
	sealed class Rs485ModuleInterface : IInterfaceModule, IModelFactory
	{
		readonly IModuleInterfaceHost _host;
		readonly IInterfaceRs485ModelFactory _modelFactory;
		readonly INodeContainerFactory _nodeContainerFactory;
		readonly INodeContainerFactory _deviceContainerFactory;

		public bool CanAdd { get; set; } = true;
		public bool CanRemove { get; set; } = true;
		public bool ShouldAddByDefault { get; set; } = true;

		public Rs485ModuleInterface(
			IInterfaceRs485ModelFactory modelFactory,
			INodeContainerFactory nodeContainerFactory,
			INodeContainerFactory deviceContainerFactory,
			IModuleInterfaceHost host)
		{
			// All four dependencies are required, and a null one fails construction at once.
			_nodeContainerFactory = nodeContainerFactory ?? throw new ArgumentNullException(nameof(nodeContainerFactory));
			_deviceContainerFactory = deviceContainerFactory ?? throw new ArgumentNullException(nameof(deviceContainerFactory));
			_modelFactory = modelFactory ?? throw new ArgumentNullException(nameof(modelFactory));
			_host = host ?? throw new ArgumentNullException(nameof(host));
		}
		public bool HasFixedSlotNumber { get; set; }
		public uint FixedSlotNumber { get; set; }
		public void Initialize(IModuleHost host)
		{
		}
		public void CreateDefaultInterface()
		{
			IVariableCollectionController variableCollectionController = _host.GetVariableCollectionController();
			var slot = _host.GetFreeSlotNumber();
			// When no slot is free, the host's first error is shown and nothing is added.
			if (!slot.IsSuccess)
			{
				_host.ShowMessage(slot.Errors.FirstOrDefault(), MessageBoxButtons.OK, JalmenexSystemImages.Exclamation);
				return;
			}

			var interfaceRs485ModelInfo = _modelFactory.CreateInterfaceRs485Model((int)slot.Value, _host, _nodeContainerFactory);
			variableCollectionController.AddInterfaceInfo(interfaceRs485ModelInfo);

			var device = interfaceRs485ModelInfo.CreateDeviceModel(Properties.Resources.SelfName, _deviceContainerFactory);
			variableCollectionController.AddDeviceInfo(device);
		}
		public string GetTypeName()
		{
			return Properties.Resources.InterfaceType;
		}
		public Image GetIcon()
		{
			return Properties.Resources.rs485;
		}
		public INodeContainer CreateNodeContainer(IModelInfo model)
		{
			_host.GetVariableCollectionController().AddInterfaceInfo(model);
			// The container is cast to InterfaceRs485Presenter next, so this factory must return
			// that type or an InvalidCastException follows.
			var container = _nodeContainerFactory.CreateNodeContainer(model, _host);
			((InterfaceRs485Presenter)container).AddSelfDevice();
			return container;
		}
		public IModelInfo CreateModel(DeviceInfo deviceInfo)
		{
			return _modelFactory.CreateInterfaceRs485Model(deviceInfo.SlotNumber, _host, _nodeContainerFactory);
		}
	}
}

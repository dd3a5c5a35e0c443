/*
 * Gives each screen device a drawing document, either a new one or one deserialized from the
 * device's stored bytes. Both public methods pass the same host-bound deserializer to
 * InitializeScreenWithDocument. That method links the device and the document, registers a
 * modified service that notifies the device and the host, and calls Initialize last.
 */
using System;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ProgrammableRelay;
using Jalmenex.Visualization.Properties;

namespace Jalmenex.Visualization.Factories
{
	internal sealed class ScreenDeviceFactory
	{
		private readonly IHostContract _host;

		public ScreenDeviceFactory(IHostContract host)
		{
			// A null host fails here rather than at the first device.
			_host = host ?? throw new ArgumentNullException("host");
		}

		public ScreenDevice CreateNewDevice(string name)
		{
			ScreenDevice screenDevice = new ScreenDevice(name);
			Func<ScreenSerializator, byte[], ScreenDrawingDocument> deserialization = delegate(ScreenSerializator serializator, byte[] data)
			{
				return serializator.Deserialize(data, _host);
			};
			InitializeScreenWithDocument(screenDevice, deserialization);
			return screenDevice;
		}

		public ScreenDevice InitializeDeviceAfterDeserialization(ScreenDevice device)
		{
			Func<ScreenSerializator, byte[], ScreenDrawingDocument> deserialization = delegate(ScreenSerializator serializator, byte[] data)
			{
				return serializator.Deserialize(data, _host);
			};
			InitializeScreenWithDocument(device, deserialization);
			return device;
		}

		private void InitializeScreenWithDocument(ScreenDevice screenDevice, Func<ScreenSerializator, byte[], ScreenDrawingDocument> deserialization)
		{
			ScreenDrawingDocument screenDrawingDocument;
			DeviceDescription deviceDescription = _host.GetDeviceDescription();
			byte[] screenDocumentData = screenDevice.GetScreenDocumentData();
			// A device with no stored bytes gets a new document built from the host's device
			// description.
			if (screenDocumentData == null)
			{
				screenDrawingDocument = ScreenDocumentFactory.CreateDocument(deviceDescription);
			}
			else
			{
				ScreenSerializator arg = new ScreenSerializator();
				screenDrawingDocument = deserialization(arg, screenDocumentData);
				// Deserialization that returns null throws InvalidOperationException, so the
				// device is never left without a document.
				if (screenDrawingDocument == null)
				{
					throw new InvalidOperationException(Resources.String46);
				}
			}
			// The current device description is applied to a deserialized document as well as to a
			// new one.
			screenDrawingDocument.SetDeviceDescription(deviceDescription);
			screenDevice.ScreenDocument = screenDrawingDocument;
			screenDrawingDocument.ScreenDevice = screenDevice;
			// The modified service reports changes both to the device and to the host's handler.
			screenDrawingDocument.ServiceManager.AddService(new ModifiedService(screenDrawingDocument, new IModifiedEventHandler[2] { screenDevice, _host.GetModifiedEventHandler() }));
			// Initialize runs only after the device link and the modified service are in place.
			screenDrawingDocument.Initialize();
		}
	}
}

/*
 * Contract for writing configuration parameters and frame streams to a device through an
 * IDeviceCommunication channel, with cancellation and a progress maximum that can be set.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Jalmenex.General;

namespace Jalmenex.ExternalInterfaces;
public interface IDeviceLoader
{
	/// <summary>
	/// valueProgress is passed by ref, so the implementation can advance the caller's own progress
	/// counter in place.
	/// </summary>
	void WriteConfiguration(ref int valueProgress, IDeviceCommunication deviceCommunication, CancellationToken cancellationToken);
	void WriteConfigurationWithoutProtectionParameter(ref int valueProgress, IDeviceCommunication deviceCommunication, CancellationToken cancellationToken);
	int GetConfigurationParametersCount();
	IEnumerable<IParameter> GetConfigurationParameters();
	void SetProgressMaxValue(int value);

	void WriteStreamToDevice(Stream framesStream, IDeviceCommunication deviceCommunication);
}

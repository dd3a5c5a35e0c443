/*
 * Exception with the usual message, inner-exception and serialization-info constructors, each
 * passing straight to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Jalmenex.ExternalInterfaces
{
	public class DeviceOfflineException : Exception
	{
		public DeviceOfflineException() { }
		public DeviceOfflineException(string message) : base(message) { }
		public DeviceOfflineException(string message, Exception innerException) : base(message, innerException) { }
		protected DeviceOfflineException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}

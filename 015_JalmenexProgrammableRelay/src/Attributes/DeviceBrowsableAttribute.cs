/*
 * Attribute that limits a property or field to matching devices. IsBrowsable passes only when both
 * the device-code check and the container-version check pass, and a check whose filter is unset
 * passes on its own.
 */
using System;
using Jalmenex.General;

namespace Jalmenex.ProgrammableRelay.Attributes
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
    public sealed class DeviceBrowsableAttribute : Attribute
    {
        public bool IsNegative { get; set; }

        public string DevValue { get; set; }
        
        public int ContainersVersion { get; set; } = -1;

        public bool IsBrowsable(DeviceDescription deviceDescription)
        {
            return AreDevValuesEqual(deviceDescription) && AreContainersVersionsEqual(deviceDescription);
        }

        private bool AreDevValuesEqual(DeviceDescription deviceDescription)
        {
            // Null DevValue skips this check. IsNegative inverts the case-insensitive match, so
            // with DevValue "abc" and IsNegative true, Dev "ABC" fails and any other Dev passes.
            return DevValue == null 
                   || (!IsNegative == string.Equals(DevValue, deviceDescription.Dev, 
                       StringComparison.InvariantCultureIgnoreCase));
        }

        private bool AreContainersVersionsEqual(DeviceDescription deviceDescription)
        {
            // A negative ContainersVersion (default -1) skips this check. IsNegative inverts it
            // too, so when both filters are set, a negative attribute needs both to mismatch.
            return ContainersVersion < 0 
                   || (!IsNegative  == (ContainersVersion == deviceDescription.DeviceFamily.VersionContainers));
        }
    }
}

/*
 * Refers to a parameter by container name and parameter UId.
 */
using System;

namespace Jalmenex.ProgrammableRelay.ContainersVer2
{
    [Serializable]
    public sealed class ParameterDescription
    {
        private string _containerName;
        private string _parameterUId;

        public string ContainerName
        {
            get { return _containerName; }
            set { _containerName = value; }
        }

        public string ParameterUId
        {
            get { return _parameterUId; }
            set { _parameterUId = value; }
        }

        public bool IsEmpty()
        {
            // Empty when either part is null or empty, so a half-filled reference also counts as
            // empty.
            return string.IsNullOrEmpty(_containerName) || string.IsNullOrEmpty(_parameterUId);
        }

        public static ParameterDescription AsEmpty()
        {
            // Uses empty strings rather than null for both parts.
            return new ParameterDescription {ContainerName = string.Empty, ParameterUId = string.Empty};
        }
    }
}

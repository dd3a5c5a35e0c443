/*
 * Serializable description of a device communication interface: its name, display name, type and
 * limits, plus the parameters for interface mode and request interval. Input and output numbers
 * default to InputOutputNumberNotDefined and the device limit to -1. Both parameter references
 * start as empty descriptions rather than null.
 */
using System;
using System.Xml.Serialization;

namespace Jalmenex.ProgrammableRelay.ContainersVer2
{
    /// <summary>
    /// Lets XmlSerializer handle the parameter and interface type members.
    /// </summary>
    [XmlInclude(typeof (ParameterDescription))]
    [XmlInclude(typeof (InterfaceType))]
    [Serializable]
    public class InterfaceDescription
    {
        /// <summary>
        /// Marks an input or output number that has not been set.
        /// </summary>
        public const int InputOutputNumberNotDefined = -1;

        private int _inputNumber = InputOutputNumberNotDefined;
        private int _outputNumber = InputOutputNumberNotDefined;
        private int _maxDeviceCount = -1;
        private string _name;
        private string _displayName;
        /// <summary>
        /// Starts as an empty description, so IsEmpty can be called on a fresh instance; it becomes
        /// null only if null is assigned.
        /// </summary>
        private ParameterDescription _interfaceModeParameter = ParameterDescription.AsEmpty();
        private ParameterDescription _intervalBetweenRequests = ParameterDescription.AsEmpty();
        private InterfaceType _interfaceType;

        public ParameterDescription IntervalBetweenRequests
        {
            get { return _intervalBetweenRequests; }
            set { _intervalBetweenRequests = value; }
        }

        public ParameterDescription InterfaceModeParameter
        {
            get { return _interfaceModeParameter; }
            set { _interfaceModeParameter = value; }
        }

        public int MaxDeviceCount
        {
            get { return _maxDeviceCount; }
            set { _maxDeviceCount = value; }
        }

        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public int InputNumber
        {
            get { return _inputNumber; }
            set { _inputNumber = value; }
        }

        public int OutputNumber
        {
            get { return _outputNumber; }
            set { _outputNumber = value; }
        }

        public InterfaceType InterfaceType
        {
            get { return _interfaceType; }
            set { _interfaceType = value; }
        }
    }
}

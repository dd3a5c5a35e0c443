using System.Collections.Generic;
using System.Linq;
using Expressions;
using Expressions.Commands;
using Jalmenex.ExternalInterfaces;
using TransportLevel;
using TransportLevel.Converters;

namespace ReplicationAddOn
{
    /// <summary>
    /// Stands where the device would: the parameter exchanges of a build are recorded as commands that the
    /// replication utility replays on the device. Port and loader calls have nothing to record.
    /// </summary>
    internal sealed class CommunicationWithCommands : IDeviceCommunication
    {
        /// <summary>
        /// Commands are kept in call order, and that order is the order the utility replays them on
        /// the device. Only Reset empties the list.
        /// </summary>
        private readonly List<BaseCommunicationCommand> _commands = new List<BaseCommunicationCommand>();

        /// <summary>
        /// Returns the list itself, not a copy, so a later call or Reset changes what the caller
        /// sees.
        /// </summary>
        public IEnumerable<BaseCommunicationCommand> GetCommands() => _commands;

        public void Reset() => _commands.Clear();

        public void WriteParameter(JalmenexParameter parameter, string failureMessage) =>
            _commands.Add(new WriteParameterCommand(parameter, failureMessage));

        public void WriteParameterWithoutChecking(JalmenexParameter parameter, string failureMessage) =>
            _commands.Add(new WriteParameterWithoutAnswerCommand(parameter, failureMessage));

        public void CheckParameterValue(JalmenexParameter parameter, IEnumerable<string> values, string failureMessage) =>
            _commands.Add(new ReadAndCheckParameterCommand(parameter, values.ToArray(), failureMessage));

        public void WriteParameter(IParameter parameter, string failureMessage) =>
            WriteParameter(ToJalmenexParameter(parameter), failureMessage);

        public void CheckParameterValue(IParameter parameter, IEnumerable<string> values, string failureMessage) =>
            CheckParameterValue(ToJalmenexParameter(parameter), values, failureMessage);

        public void SendLoadCmd(bool isChecking = false)
        {
        }

        public void OpenPort()
        {
        }

        public bool Transmit(IEnumerable<byte> dataSend, out byte[] dataReceive, byte endByte)
        {
            // No device is behind this class, so Transmit always fails with an empty reply.
            dataReceive = new byte[0];
            return false;
        }

        public bool TryClosePort() => true;

        public void CheckLoaderDeviceVersions(ushort loaderDeviceVersion, ushort loaderVersion)
        {
        }

        public void ResetInputBuffer()
        {
        }

        /// <summary>
        /// The converter is chosen by the name of the parameter's type. Value and Index are set on
        /// a new parameter object.
        /// </summary>
        private static JalmenexParameter ToJalmenexParameter(IParameter parameter) =>
            new JalmenexParameter(parameter.HashCode, Converters.GetValueConverterByType(parameter.TypeParameter.Name), parameter.HasIndex)
            {
                Value = parameter.Value,
                Index = parameter.Index
            };
    }
}

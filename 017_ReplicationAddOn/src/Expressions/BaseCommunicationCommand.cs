using System;
using TransportLevel;

namespace Expressions
{
    /// <summary>
    /// A recorded exchange with the device that the utility replays; Discriminator names its kind in JSON.
    /// </summary>
    [Serializable]
    public abstract class BaseCommunicationCommand
    {
        protected BaseCommunicationCommand(JalmenexParameter parameter, string failureMessage)
        {
            Parameter = parameter;
            FailureMessage = failureMessage;
        }

        public abstract CommunicationCommandDiscriminator Discriminator { get; }

        public JalmenexParameter Parameter { get; }

        /// <summary>
        /// Shown by the utility when the exchange fails.
        /// </summary>
        public string FailureMessage { get; }
    }

    public enum CommunicationCommandDiscriminator
    {
        ReadAndCheckParameterCommand,
        WriteParameterWithoutAnswerCommand,
        WriteParameterCommand
    }
}

using System;
using TransportLevel;

namespace Expressions.Commands
{
    /// <summary>
    /// Reads the parameter and compares it with the allowed values.
    /// </summary>
    [Serializable]
    public sealed class ReadAndCheckParameterCommand(JalmenexParameter parameter, string[] comparisonValues, string failureMessage)
        : BaseCommunicationCommand(parameter, failureMessage)
    {
        public override CommunicationCommandDiscriminator Discriminator => CommunicationCommandDiscriminator.ReadAndCheckParameterCommand;

        public string[] ComparisonValues { get; } = comparisonValues;
    }

    /// <summary>
    /// Writes the parameter and waits for no answer.
    /// </summary>
    [Serializable]
    public sealed class WriteParameterWithoutAnswerCommand(JalmenexParameter parameter, string failureMessage)
        : BaseCommunicationCommand(parameter, failureMessage)
    {
        public override CommunicationCommandDiscriminator Discriminator => CommunicationCommandDiscriminator.WriteParameterWithoutAnswerCommand;
    }

    /// <summary>
    /// Writes the parameter and checks the device's answer.
    /// </summary>
    [Serializable]
    public sealed class WriteParameterCommand(JalmenexParameter parameter, string failureMessage)
        : BaseCommunicationCommand(parameter, failureMessage)
    {
        public override CommunicationCommandDiscriminator Discriminator => CommunicationCommandDiscriminator.WriteParameterCommand;
    }
}

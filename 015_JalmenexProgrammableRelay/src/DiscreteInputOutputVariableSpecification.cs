/*
 * Treats an input or output as discrete exactly when its real variable type is Boolean;
 * DeviceDescription uses this to count discrete inputs and outputs.
 */
using Jalmenex.General;
using Jalmenex.ProgrammableRelay.Series200;

namespace Jalmenex.ProgrammableRelay
{
	/// <summary>
	/// Проверка наличия дискреных входов-выходов
	/// </summary>
    public sealed class DiscreteInputOutputVariableSpecification : ISpecification<IInputOutputDescription>
    {
        public bool IsSatisfied(IInputOutputDescription description)
        {
            return description.RealVariableType == VariableType.Boolean;
        }
    }
}

/*
 * Building element that carries one constant value of type T, plus a variable type and an FB code.
 * Build dispatches to the builder registered for that code in BuilderFactory.Builders, passing
 * itself as the contract, and the builder reads the constant back through GetValueToBuilder;
 * RLoadBuilder, for instance, unboxes Value as int. The simulation hooks do nothing.
 */
namespace Jalmenex.Compiling.Export
{
    using Jalmenex.Compiling.Properties;
    using Jalmenex.General;
    using Jalmenex.ProgrammableRelay;
    using System;

    public sealed class ConstantElement<T> : IBuilderContract, IBuildingElement
    {
        private readonly FB _fb;
        private readonly T _value;
        private readonly VariableType _type;

        private ConstantElement(FB fb, T value, VariableType type)
        {
            this._fb = fb;
            this._value = value;
            this._type = type;
        }

        public void Build(ProgramCode program, ICompiler container, ISynchronizationContext context)
        {
            BuilderFactory.Builders[this._fb](program, this);
        }

        /// <summary>
        /// Without an explicit type the element reports VariableType.None.
        /// </summary>
        public static IBuildingElement Create(FB fb, T value) => 
            new ConstantElement<T>(fb, value, VariableType.None);

        public static IBuildingElement Create(FB fb, T value, VariableType type) => 
            new ConstantElement<T>(fb, value, type);

        public object GetValueToBuilder(string nameProperty, IProgram program)
        {
            if (nameProperty == "Value")
            {
                return this._value;
            }
            // Only Value and ValueType are answered; any other property name throws
            // NotSupportedException naming it.
            if (!(nameProperty == "ValueType"))
            {
                throw new NotSupportedException(string.Format(Resources.String7, nameProperty));
            }
            return this._type;
        }

        public int IdFB =>
            (int) this._fb;

        public void SimulationInput(ProgramCode program, ICompiler compiler, ISynchronizationContext context)
        {
        }

        public void SimulationOutput(ProgramCode program, ICompiler compiler, ISynchronizationContext context)
        {
        }
    }
}

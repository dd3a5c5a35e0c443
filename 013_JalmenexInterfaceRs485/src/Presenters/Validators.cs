using System.ComponentModel.DataAnnotations;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Validators;
using Jalmenex.ProgrammableRelay;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;

namespace Jalmenex.InterfaceRs485.Presenters.Validators
{
    /// <summary>
    /// Checks a VariableViewModel property through the device's variable validator chain, which the
    /// view model's service provider hands out as IValidatorChain; without one the value passes.
    /// </summary>
    internal abstract class Rs485VariableValidationAttribute : ValidationAttribute
    {
        private readonly Rs485ValidatingParameter[] _parameters;

        protected Rs485VariableValidationAttribute(params Rs485ValidatingParameter[] parameters)
        {
            _parameters = parameters;
        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            var validatorChain = (IValidatorChain)validationContext.GetService(typeof(IValidatorChain));
            var model = ((VariableViewModel)validationContext.ObjectInstance).Model;
            string error = null;

            return validatorChain == null || _parameters.All(parameter =>
                validatorChain.GetVariableValidator().IsValid(value, model, new Rs485Request(parameter), s => error = s))
                ? ValidationResult.Success
                : new ValidationResult(error);
        }
    }

    /// <summary>
    /// The register must lie in a network range and overlap no other variable of the device.
    /// </summary>
    internal sealed class RegisterValidationAttribute : Rs485VariableValidationAttribute
    {
        public RegisterValidationAttribute() : base(Rs485ValidatingParameter.Address, Rs485ValidatingParameter.Register) { }
    }

    internal sealed class BitValidationAttribute : Rs485VariableValidationAttribute
    {
        public BitValidationAttribute() : base(Rs485ValidatingParameter.Bit) { }
    }

    /// <summary>
    /// A variable must have a type.
    /// </summary>
    internal sealed class VariableTypeValidationAttribute : ValidationAttribute
    {
        public override bool IsValid(object value) => value is VariableType type && type != VariableType.None;
    }
}

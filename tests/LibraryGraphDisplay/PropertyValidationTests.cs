using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Factories;

namespace Jalmenex.Tests.LibraryGraphDisplay
{
    public class PropertyValidationTests
    {
        /// <summary>
        /// Builds a "Label" control with one string property "Text" (default "text"). Each name
        /// given is resolved as a type in the Validators namespace, and the validators are applied
        /// in the order given.
        /// </summary>
        private static VisualControlModel CreateControl(params string[] validators) =>
            new VisualControlModel("Label", "Label", new[]
            {
                new PropertyElementFactory
                {
                    Name = "Text",
                    TypeName = "Jalmenex.LibraryGraphDisplay.ControlsProperties.Models.PropertyValue",
                    TypeProperty = VariableType.String,
                    DefaultValue = "text",
                    ValidatorTypes = validators.Select(name => "Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators." + name).ToList()
                }
            });

        [Fact]
        public void ControlFromTheLibraryDescriptionChecksValuesThroughItsValidators()
        {
            var control = CreateControl("ValidatorNotEmptyString");
            var property = control.GetProperty("Text");
            Assert.Equal("text", property.Value);

            // A string of spaces only counts as empty, so it is rejected just as "" would be.
            object blank = "  ";
            Assert.Throws<ArgumentException>(() => control.VerifyValue(ref blank, property.Validator));
            object text = "abc";
            control.VerifyValue(ref text, property.Validator);
        }

        [Fact]
        public void EveryValidatorOfTheChainRuns()
        {
            var property = CreateControl("ValidatorNotEmptyString", "ValidatorNotZero").GetProperty("Text");

            // "0" passes the not-empty check, so this throw can only come from the second
            // validator. The chain therefore keeps running after a validator passes.
            object zero = "0";
            Assert.Throws<ArgumentException>(() => property.Validator.Validate(ref zero, null));
        }
    }
}

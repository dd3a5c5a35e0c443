using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Validation;

namespace Jalmenex.Tests.LibraryGraphDisplayInfrastructure
{
    public class MinMaxValidatorTests
    {
        [Fact]
        public void MinimumOutsideItsRangeOrNotBelowTheMaximumIsRejected()
        {
            var validator = new IntegerMinMaxValueValidator(0, 100, 1, 200);

            Assert.True(validator.IsMinValueValid("10", "20").IsSuccessful);
            Assert.False(validator.IsMinValueValid("150", "200").IsSuccessful);
            Assert.False(validator.IsMinValueValid("20", "20").IsSuccessful);
            Assert.False(validator.IsMaxValueValid("20", "abc").IsSuccessful);
        }
    }
}

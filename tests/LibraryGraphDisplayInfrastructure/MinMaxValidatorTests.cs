using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Converters;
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
            // 150 is rejected even though it is below its maximum of 200, so the minimum is also
            // checked against its own range.
            Assert.False(validator.IsMinValueValid("150", "200").IsSuccessful);
            // A minimum equal to the maximum is rejected; it has to be strictly lower.
            Assert.False(validator.IsMinValueValid("20", "20").IsSuccessful);
            Assert.False(validator.IsMaxValueValid("20", "abc").IsSuccessful);
        }

        [Fact]
        public void TimeMaximumMayLeaveOutHoursAndMinutes()
        {
            // The axis editor's limits: 2 s to 23:59:59.
            var validator = new TimeMinMaxValueValidator(2, 86399, new TimeValueConverter());

            Assert.True(validator.IsMaxValueValid("", "30").IsSuccessful);
            Assert.True(validator.IsMaxValueValid("", "1:30").IsSuccessful);
            // Hours, minutes and seconds: 1:02:03 is 3723 s, which is within the limits.
            Assert.True(validator.IsMaxValueValid("", "1:02:03").IsSuccessful);
            // "30" is accepted as plain seconds, so "1" fails as 1 s, which is below the 2 s lower
            // limit.
            Assert.False(validator.IsMaxValueValid("", "1").IsSuccessful);
            // 75 is not accepted as a seconds field, even though 1:75 read as 135 s would be
            // within the limits.
            Assert.False(validator.IsMaxValueValid("", "1:75").IsSuccessful);
        }
    }
}

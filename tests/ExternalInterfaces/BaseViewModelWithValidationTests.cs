using Jalmenex.ExternalInterfaces;
using MVP;

namespace Jalmenex.Tests.ExternalInterfaces
{
    public class BaseViewModelWithValidationTests
    {
        private sealed class DeviceViewModel : BaseViewModelWithValidation
        {
            public DeviceViewModel() =>
                AddValidator("Name", value => string.IsNullOrEmpty((string)value) ? new ValidationResult(false, "empty name") : ValidationResult.SuccessResult);

            public bool SetName(string name) => Validate(name, "Name");
        }

        [Fact]
        public void A_rejected_value_reports_its_error_until_a_valid_one_clears_it()
        {
            var viewModel = new DeviceViewModel();

            Assert.False(viewModel.SetName(""));
            // The indexer and Error both report the last failed validation message.
            Assert.Equal("empty name", viewModel["Name"]);
            Assert.Equal("empty name", viewModel.Error);

            Assert.True(viewModel.SetName("Pump"));
            // A valid value resets both to string.Empty, not null.
            Assert.Equal(string.Empty, viewModel["Name"]);
            Assert.Equal(string.Empty, viewModel.Error);
        }
    }
}

using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ExternalInterfaces.Validators;
using Jalmenex.ProgrammableRelay;
using Moq;

namespace Jalmenex.Tests.ExternalInterfaces
{
    public class Rs485ValidatorTests
    {
        private static IRs485VariableInfo Variable(IRs485DeviceInfo device, uint register)
        {
            var variable = new Mock<IRs485VariableInfo>();
            variable.SetupGet(v => v.Register).Returns(register);
            variable.SetupGet(v => v.Type).Returns(VariableType.Float);
            variable.SetupGet(v => v.ReadFunction).Returns(Rs485ReadFunction.ReadHoldingRegisters);
            variable.SetupGet(v => v.WriteFunction).Returns(Rs485WriteFunction.WriteNone);
            variable.Setup(v => v.GetRegisterCount()).Returns(2);
            variable.Setup(v => v.GetDeviceModelInfo()).Returns(device);
            return variable.Object;
        }

        [Fact]
        public void An_address_overlapping_another_variable_of_the_device_is_rejected()
        {
            var device = new Mock<IRs485DeviceInfo>();
            var existing = Variable(device.Object, 10);
            var owner = Variable(device.Object, 20);
            device.Setup(d => d.GetDeviceVariables()).Returns(new[] { existing, owner });
            var validator = new NetworkVariableAddressValidator();
            var request = new Rs485Request(Rs485ValidatingParameter.Address);

            Assert.False(validator.IsValid(11u, owner, request, null));
            Assert.True(validator.IsValid(12u, owner, request, null));
        }
    }
}

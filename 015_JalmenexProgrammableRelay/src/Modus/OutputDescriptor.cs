/*
 * OutputDescriptor is a sizing template like InputDescriptor. The outputs array follows the
 * discrete output count, netOutputs is fixed at 4 bytes and reserv at 6. Each static method builds
 * a fresh template and asks Bingo for one field's offset: moduleOutput, netOutputs or busser.
 */
namespace Jalmenex.ProgrammableRelay.Modus
{
    internal class OutputDescriptor
    {
        private OutputDescriptor(DeviceDescription description)
        {
            outputs = new byte[description.GetDiscreteOutputCount()];
            netOutputs = new byte[4];
        }

        internal static int GetStartAddressModuleOutput(DeviceDescription description, Architecture architecture)
        {
            var map = new OutputDescriptor(description);
            return Bingo.OffsetOf(map, nameof(moduleOutput), architecture);
        }

        internal static int GetOffsetNetOutputs(DeviceDescription description, Architecture architecture)
        {
            var map = new OutputDescriptor(description);
            return Bingo.OffsetOf(map, nameof(netOutputs), architecture);
        }

        /// <summary>
        /// Unlike the other two methods, this one takes the architecture from the description
        /// itself.
        /// </summary>
        internal static int GetOffsetBuzzer(DeviceDescription description)
        {
            var map = new OutputDescriptor(description);
            return Bingo.OffsetOf(map, nameof(busser), description.Architecture);
        }

        private byte[] outputs;
        private ushort busser;
        private byte[] netOutputs;
        private ModuleOutput[] moduleOutput;
        private byte[] reserv = new byte[6];
    }

    class ModuleOutput
    {
        internal ModuleOutput(int count)
        {
            outputs = new byte[count];
        }

        private byte[] outputs;
    }
}

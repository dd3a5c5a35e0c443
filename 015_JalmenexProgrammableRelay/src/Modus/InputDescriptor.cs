/*
 * InputDescriptor is a template that is never filled with data. Its fields only fix sizes, so
 * Bingo can compute where moduleInput begins. The inputs array follows the device's discrete input
 * count, and netInput and reserv are fixed at 8 bytes.
 */
namespace Jalmenex.ProgrammableRelay.Modus
{
    internal class InputDescriptor
    {
        private InputDescriptor(DeviceDescription description)
        {
            inputs = new byte[description.GetDiscreteInputCount()];
            netInput = new byte[8];
        }

        internal static int GetStartAddressModuleInput(DeviceDescription description, Architecture architecture)
        {
            var map = new InputDescriptor(description);
            // The field is named by a string literal, so renaming moduleInput breaks this lookup.
            return Bingo.OffsetOf(map, "moduleInput", architecture);
        }

        private byte[] inputs;
        private byte[] netInput;
        private ushort netModuleStatus;
        private byte lastNetError;
        private byte lastNetErrorModule;
        private byte headStatus;
        private ModuleInput[] moduleInput;
        private Clock clock = Clock.Instance;
        private byte[] reserv = new byte[8];
    }

    class ModuleInput
    {
        internal ModuleInput(int count)
        {
            inputs = new byte[count];
        }

        private byte[] inputs;
    }
}

/*
 * Communication interface kinds; RS485 and Rs485 share the value 0.
 */
namespace Jalmenex.ProgrammableRelay
{
    public enum InterfaceType
    {
        RS485,
        Rs485 = RS485, // name 013 uses

        Ethernet,

        Lora
    }
}

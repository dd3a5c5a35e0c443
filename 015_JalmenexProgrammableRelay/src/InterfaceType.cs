namespace Jalmenex.ProgrammableRelay
{
    public enum InterfaceType
    {
        RS485,

        Ethernet,

        Lora
    }
}

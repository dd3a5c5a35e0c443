/*
 * Delegate type for a parameterless method returning bool.
 */
namespace Jalmenex.ExternalInterfaces
{
    public delegate bool MethodBoolean();
}

/*
 * Copies the implementer's state onto another object given as an untyped argument.
 */
namespace Jalmenex.ExternalInterfaces.Interfaces;
public interface ICopyable
{
    void CopyTo(object other);
}

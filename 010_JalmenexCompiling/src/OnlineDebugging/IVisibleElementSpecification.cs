/*
 * Resettable test of whether a pin shape satisfies a condition.
 */
namespace Jalmenex.Compiling.OnlineDebugging
{
    public interface IVisibleElementSpecification
    {
        void Reset();
        bool IsSatisfied(IOnlineDebugPinShape elementShape);
    }
}

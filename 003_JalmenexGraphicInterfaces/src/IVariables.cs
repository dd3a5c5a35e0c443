/*
 * Declares read-only strings paired with a bound variable value, and groups that expose them as an
 * enumerable sequence.
 */
using System.Collections.Generic;

namespace Jalmenex.GraphicInterfaces
{
    public interface IDynamicString
    {
        string StringValue { get; }
        uint BindedVariableValue { get; }
    }

    public interface IDynamicStringGroup
    {
        IEnumerable<IDynamicString> Strings { get; }
    }
}

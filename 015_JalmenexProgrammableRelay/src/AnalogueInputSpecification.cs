/*
 * Accepts an input/output description whose whole Title is AI, CI or UI followed by digits, e.g.
 * "AI3"; "AI" or "AI3x" fail.
 */
using System.Text.RegularExpressions;
using Jalmenex.General;

namespace Jalmenex.ProgrammableRelay
{
    public sealed class AnalogueInputSpecification : ISpecification<IInputOutputDescription>
    {
        private readonly Regex _regex = new Regex(@"^(AI|CI|UI)\d+$");
        
        public bool IsSatisfied(IInputOutputDescription entity)
        {
            return _regex.IsMatch(entity.Title);
        }
    }
}

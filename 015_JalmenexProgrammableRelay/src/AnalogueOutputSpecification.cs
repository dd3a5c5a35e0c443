/*
 * Accepts a description whose whole Title is AO or UO followed by one or more digits, such as
 * "UO12"; a null Title throws.
 */
using System.Text.RegularExpressions;
using Jalmenex.General;

namespace Jalmenex.ProgrammableRelay
{
    public sealed class AnalogueOutputSpecification : ISpecification<IInputOutputDescription>
    {
        private readonly Regex _regex = new Regex(@"^(AO|UO)\d+$");
        
        public bool IsSatisfied(IInputOutputDescription entity)
        {
            return _regex.IsMatch(entity.Title);
        }
    }
}

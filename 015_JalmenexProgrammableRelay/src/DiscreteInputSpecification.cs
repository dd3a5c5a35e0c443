/*
 * Recognizes discrete inputs by title: "I" or "FI" followed by one or more digits and nothing
 * else. For example, I1 and FI12 match, but i1 and I1a do not.
 */
using System.Text.RegularExpressions;
using Jalmenex.General;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Проверка наличия дискретных входов в устройстве
    /// </summary>
    public sealed class DiscreteInputSpecification : ISpecification<IInputOutputDescription>
    {
        private readonly Regex _regex = new Regex(@"^(I|FI)\d+$");

        public bool IsSatisfied(IInputOutputDescription entity)
        {
            return _regex.IsMatch(entity.Title);
        }
    }
}

/*
 * Recognizes discrete outputs by title: "Q" or "K" followed only by digits. For example, Q3 and
 * K10 match, while Q and QA1 do not.
 */
using System.Text.RegularExpressions;
using Jalmenex.General;

namespace Jalmenex.ProgrammableRelay
{
	/// <summary>
	/// Проверка наличия дискретных выходов на модуле
	/// </summary>
    public sealed class DiscreteOutputSpecification : ISpecification<IInputOutputDescription>
    {
        private readonly Regex _regex = new Regex(@"^(Q|K)\d+$");

        public bool IsSatisfied(IInputOutputDescription entity)
        {
            return _regex.IsMatch(entity.Title);
        }
    }
}

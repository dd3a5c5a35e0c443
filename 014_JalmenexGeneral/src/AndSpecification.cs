/*
 * Combines several specifications into one that an entity satisfies only when every inner
 * specification does. All stops at the first failure, and an empty list is satisfied.
 */
using System.Linq;

namespace Jalmenex.General
{
    public sealed class AndSpecification<T> : ISpecification<T>
    {
        private readonly ISpecification<T>[] _specifications;

        public AndSpecification(params ISpecification<T>[] specifications)
        {
            this._specifications = specifications;
        }

        public bool IsSatisfied(T entity)
        {
            return _specifications.All(item => item.IsSatisfied(entity));
        }
    }
}

/*
 * Contravariant predicate contract: IsSatisfied tests one entity of type T.
 */
namespace Jalmenex.General
{
    public interface ISpecification<in T>
    {
        bool IsSatisfied(T entity);
    }
}

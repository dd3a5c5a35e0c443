/*
 * Applies a caller-supplied predicate to filter items of type T.
 */
using System;
using System.Linq.Expressions;

namespace Jalmenex.ExternalInterfaces.Interfaces;
public interface IFilterable<out T>
{
    void Filter(Func<T, bool> filter);
}

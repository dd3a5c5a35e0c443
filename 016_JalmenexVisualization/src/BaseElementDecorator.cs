namespace Jalmenex.Visualization;

using System;
using System.Collections;
using System.Collections.Generic;

using Nevron.Diagram;

/// <summary>
/// Обеспечивает возможность добавления свойств реализующего класса с помощью цепимки
/// </summary>
/// <remarks>
/// В данный данный момент используем для добавления в конец цепочки зацепа от контрола, но при этом
/// вручную его не производя его инициализацию при загрузке, задаём галку в свойстве Modifier.
/// В руководстве от Нэвронов есть указание на что в классе BehaviorManager есть ComponentModel, но
/// не видно как он туда производит добавление и начало цепочки 
///
/// </remarks>
abstract class BaseElementDecorator
{
    /// <summary>
    /// The getter assumes a next decorator exists and returns null at the end of the chain.
    /// </summary>
    internal BaseElementDecorator NextBehavior { get => next!; set => next = value; }

    /// <summary>
    /// Метод удаляющий вхождения указаного поведения в цепочке.
    /// </summary>
    /// <typeparam name="T">Тип удаляемого поведения</typeparam>
    internal void RemoveBehavior<T>() where T : BaseElementDecorator
    {
        // Walks pairs (previous, candidate) and unlinks every candidate of exactly type T; the
        // head itself is never removed.
        var enumerator = GetEnumerator();
        var current = enumerator.Current;
        while (true)
        {
            if (!enumerator.MoveNext())
                break;
            var candidate = enumerator.Current;
            // Exact type match; derived types are not removed.
            if (candidate.GetType() == typeof(T) && current != null)
                current.next = candidate.next;
            else
                current = candidate;
        }
    }

    internal bool Exist<T>()
    {
        var enumerator = GetEnumerator();
        while (enumerator.MoveNext())
            if (enumerator.Current.GetType() == typeof(T))
                return true;
        return false;
    }

    /// <summary>
    /// Цепочка поведений (декоратор)
    /// </summary>
    [NonSerialized]
    private BehaviorIterator? iterator;


    /// <summary>
    /// Предек в цепочке поведений
    /// </summary>
    private BaseElementDecorator? next;

    internal IEnumerator<BaseElementDecorator> GetEnumerator()
    {
        // A single enumerator is cached and shared by every call.
        return this.iterator ?? (this.iterator = new BehaviorIterator(this));
    }

    /// <summary>
    /// Default handling only forwards to the next decorator; overrides should call base to keep the
    /// chain going.
    /// </summary>
    internal virtual void MouseDownHandling(NMouseEventArgs args)
    {
        this.next?.MouseDownHandling(args);
    }

    internal virtual void MouseUpHandling(NMouseEventArgs args)
    {
        this.next?.MouseUpHandling(args);
    }
}

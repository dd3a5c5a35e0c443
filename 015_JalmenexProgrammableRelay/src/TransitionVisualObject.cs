/*
 * Writes a screen transition as two properties placed back to back, with no header or ending of
 * its own. The screen-number variable comes first and the condition variable second, and both are
 * required.
 */
using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammableRelay.VisualStructures;
using System;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Переход на другой экран.
    /// </summary>
    public sealed class TransitionVisualObject : VisualBaseProperty
    {
        private readonly VisualBaseProperty _numberScreenVariable;
        private readonly VisualBaseProperty _conditionVariable;

        /// <summary>
        /// Конструктор визуального объекта, отвечающего за переход на другой экран.
        /// </summary>
        public TransitionVisualObject(VisualBaseProperty numberScreenVariable, VisualBaseProperty conditionVariable)
        {
            _numberScreenVariable = numberScreenVariable ?? throw new ArgumentNullException(nameof(numberScreenVariable));
            _conditionVariable = conditionVariable ?? throw new ArgumentNullException(nameof(conditionVariable));
        }

        /// <inheritdoc />
        protected internal override void Build(IDataWriter stream, ref int address)
        {
            // The address each write returns is passed to the next one, so the condition is placed
            // right after the screen number and the caller gets back the address after both.
            address = _numberScreenVariable.BuildToMemory(stream, address);
            address = _conditionVariable.BuildToMemory(stream, address);
        }
    }
}

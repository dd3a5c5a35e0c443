/*
 * Extends VariableTemplate for arrays with one element template per item, so an element's default
 * value can be set separately from the whole-array default.
 */
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// <see cref="VariableTemplate"/> для <see cref="ArrayType"/>
    /// </summary>
    public sealed class VariableArrayTemplate : VariableTemplate
    {
        /// <summary>
        /// Описание шаблонов переменных для каждого элемента массива
        /// </summary>
        public IReadOnlyList<VariableTemplate> Elements { get; }

        public VariableArrayTemplate(IEnumerable<VariableTemplate> elements, VariableType valueType, StorageType storageType, object defaultValue = null) : base(valueType, storageType, defaultValue)
        {
            // Copied into an array, so later changes to the passed sequence do not alter Elements;
            // the two constructors differ only in passing a name to the base.
            Elements = elements.ToArray();
        }
        public VariableArrayTemplate(IEnumerable<VariableTemplate> elements, string name, VariableType valueType, StorageType storageType, object defaultValue = null) : base(name, valueType, storageType, defaultValue)
        {
            Elements = elements.ToArray();
        }
    }
}

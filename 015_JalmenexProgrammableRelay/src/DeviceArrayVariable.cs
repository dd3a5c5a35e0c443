using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Содержит информацию о массиве переменных.
    /// </summary>
    public sealed class DeviceArrayVariable : BaseVariable
    {
        /// <summary>
        /// Список массивов сформированных переменных.
        /// </summary>
        public IReadOnlyList<ArrayElementVariable> Elements { get; }

        /// <inheritdoc />
        public DeviceArrayVariable(VariableTemplate template, IReadOnlyList<ArrayElementVariable> elements) : base(template)
        {
            Elements = elements;

            // Если значение не указано, то задать нулевон значение для массива
            if (template.DefaultValue == null)
            {
                // Zero-filled so the value length always matches the element count.
                Value = new VariableValueAsArray(Enumerable.Repeat(0, elements.Count).Cast<object>());
            }
        }

        /// <inheritdoc />
        public DeviceArrayVariable(VariableTemplate template, IReadOnlyList<ArrayElementVariable> elements, int id)
            : base(template, id)
        {
            Elements = elements;

            // Если значение не указано, то задать нулевон значение для массива
            if (template.DefaultValue == null)
            {
                Value = new VariableValueAsArray(Enumerable.Repeat(0, elements.Count).Cast<object>());
            }
        }
    }
}

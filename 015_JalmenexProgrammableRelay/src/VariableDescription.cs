using System;
using System.Globalization;
using Jalmenex.General;
using Jalmenex.General.Extensions;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Описание переменных системы
    /// </summary>
    [Serializable]
    public sealed class VariableDescription : IEquatable<VariableDescription>
    {
        public VariableDescription()
        {
        }

        public VariableDescription(VariableDescriptionSnapshot snapshot)
        {
            _name = snapshot.Name;
            _groupName = snapshot.GroupName;
            _description = snapshot.Description;
            _type = snapshot.VariableType;
            _isReadOnly = snapshot.IsReadOnly;
            _displayName = snapshot.DisplayName;
            VariableGetter = new ObjectConstructorDescriptor { Type = snapshot.VariableGetterType, Arguments = snapshot.VariableGetterArguments };
        }

        /// <summary>
        /// Уникальное внутреннее имя переменной. Рекомендуется использовать ICU формат. Если используется из Zl, то должно соответсвовать zl::Variable.Name
        /// </summary>
        public string Name
        {
            get => _name;
            set => _name = value;
        }

        /// <summary>
        /// Имя группы, к которой относится переменная. Может быть пустым
        /// </summary>
        public string GroupName
        {
            // The stored text is passed through SubString for the current culture, so the getter
            // can return something other than what was set.
            get => _groupName.SubString(CultureInfo.CurrentCulture);
            set => _groupName = value;
        }

        /// <summary>
        /// Описание переменной. Может быть пустым
        /// </summary>
        public string Description
        {
            get => _description.SubString(CultureInfo.CurrentCulture);
            set => _description = value;
        }

        /// <summary>
        /// Тип значения переменной
        /// </summary>
        public VariableType Type
        {
            get => _type;
            set => _type = value;
        }

        /// <summary>
        /// Указывает, что переменная только для чтения
        /// </summary>
        public bool IsReadOnly
        {
            get => _isReadOnly;
            set => _isReadOnly = value;
        }

        /// <summary>
        /// Отображаемое на экране имя переменной. Может быть пустым
        /// </summary>
        public string DisplayName
        {
            get => _displayName.SubString(CultureInfo.CurrentCulture);
            set => _displayName = value;
        }

        /// <summary>
        /// Дескриптор объекта, предоставляющий доступ к переменной
        /// </summary>
        public ObjectConstructorDescriptor VariableGetter { get; set; }

        private string _name;
        private string _groupName;
        private string _description;
        private VariableType _type;
        private bool _isReadOnly;
        private string _displayName;

        #region Compare logic

        public bool Equals(VariableDescription other)
        {
            if (other == null)
                return false;
            // Equality is decided by hash code alone, which covers only the getter type and
            // arguments, case-insensitive; name and type are ignored.
            return other.GetHashCode() == GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as VariableDescription);
        }

        public override int GetHashCode()
        {
            var g = VariableGetter;
            // Throws NullReferenceException if VariableGetter is null, which it is after the
            // parameterless constructor.
            return ("Type=" + g.Type + ", Arguments=" + g.Arguments).ToLowerInvariant().GetHashCode();
        }

        #endregion
        public VariableDescriptionSnapshot CreateSnapshot()
        {
            // The snapshot keeps the raw stored strings, not the culture-selected values returned
            // by the getters.
            return new VariableDescriptionSnapshot(_name, _groupName, _description, _type, _isReadOnly, _displayName, VariableGetter.Type, VariableGetter.Arguments);
        }
    }
}

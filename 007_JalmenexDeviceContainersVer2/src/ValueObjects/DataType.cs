using System;

namespace Jalmenex.DeviceContainersVer2.ValueObjects
{
    /// <summary>
    /// Простой объект-значение, представляющий тип данных параметра.
    /// </summary>
    [Serializable]
    public sealed class DataType
    {
        /// <summary>
        /// Instances are marked Serializable, so renaming these fields changes the serialized form.
        /// </summary>
        private readonly Type _type;
        private readonly MappingTypeEnum _mappingType;

        /// <summary>
        /// Возвращает тип параметра.
        /// </summary>
        public Type Type
            => _type;

        /// <summary>
        /// Возвращает способ отображения типа.
        /// </summary>
        public MappingTypeEnum MappingType
            => _mappingType;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="DataType"/>.
        /// </summary>
        /// <param name="type">Тип параметра.</param>
        /// <param name="mappingType">Способ отображения типа.</param>
        public DataType(Type type, MappingTypeEnum mappingType = MappingTypeEnum.Default)
        {
            // No null check: Type may be null.
            _type = type;
            _mappingType = mappingType;
        }
    }
}

using System;
using Jalmenex.DeviceContainersVer2.Services;

namespace Jalmenex.DeviceContainersVer2.ValueObjects
{
    /// <summary>
    /// Объект, описывающий объект редактрирования.
    /// </summary>
    public sealed class LinkPoint
    {
        /// <summary>
        /// Имя контейнера из дескриптора. (Например: O*BUS04).
        /// </summary>
        public string ContainerName { get; }

        /// <summary>
        /// Порядковый номер контейнера.
        /// </summary>
        public int NodeIndex { get; }

        /// <summary>
        /// Имя компонента (Напр. M0x19).
        /// </summary>
        public string Value { get; }

        /// <summary>
        /// The default NodeIndex -1 means "no index" and is left out of the linker entry.
        /// </summary>
        private LinkPoint(string containerName, int nodeIndex = -1, string value = "")
        {
            ContainerName = containerName ?? throw new ArgumentNullException(nameof(containerName));
            NodeIndex = nodeIndex;
            Value = value;
        }

        /// <summary>
        /// Возвращает экземпляр класса, определяющий пару контейнер-номер контейнера.
        /// </summary>
        public static LinkPoint AsContainerNodeWithIndex(string containerName, int nodeIndex)
        {
            // Only this and the value-and-index factory set an index; the others leave -1.
            if (nodeIndex < 0)
                throw new ArgumentOutOfRangeException(nameof(nodeIndex));
            return new LinkPoint(containerName, nodeIndex);
        }

        /// <summary>
        /// Возвращает экземпляр класса, определяющий пару контейнер-имя значения.
        /// </summary>
        public static LinkPoint AsContainerNodeWithValueAndIndex(string containerName, int nodeIndex, string value)
        {
            if (nodeIndex < 0)
                throw new ArgumentOutOfRangeException(nameof(nodeIndex));

            return new LinkPoint(containerName, nodeIndex, value);
        }

        /// <summary>
        /// Возвращает экземпляр класса, определяющий пару контейнер/значение.
        /// </summary>
        public static LinkPoint AsContainerNodeWithValue(string containerName, string value)
        {
            // Blank text is rejected as well as null, with ArgumentNullException in both cases.
            if (string.IsNullOrWhiteSpace(value))
                throw new ArgumentNullException(nameof(value));

            return new LinkPoint(containerName, value: value);
        }

        /// <summary>
        /// Возвращает экземпляр класса, определяющий пару параметр/сигнал.
        /// </summary>
        public static LinkPoint AsStorageParameter()
        {
            // "PARAM" is the marker container name for a storage parameter.
            return new LinkPoint("PARAM");
        }

        /// <summary>
        /// Генерирует запись для линкера.
        /// </summary>
        /// <param name="generateVariableNameService">Сервис, для генерации имени переменной в линкере.</param>
        /// <returns>Возвращает строку, описывающую связь.</returns>
        public string GenerateLinkerEntry(IGenerateVariableNameService generateVariableNameService)
        {
            // Storage parameters always produce "PARAM". Otherwise, e.g. variable "V" with index 3
            // gives "V:3", and with no index just "V".
            return IsStorageParameter() ? "PARAM" : generateVariableNameService.GetVariableNameByContainerName(ContainerName) + (NodeIndex < 0 ? string.Empty : ":" + NodeIndex);
        }

        /// <summary>
        /// Возвращает строку, содержащую определение класса.
        /// </summary>
        public override string ToString()
        {
            return $"LinkerPointer [ContainerName={ContainerName}, NodeIndex={NodeIndex}, Value={Value}]";
        }

        /// <summary>
        /// Определяет, равен ли заданный объект текущему.
        /// </summary>
        public override bool Equals(object obj)
        {
            var linkerPoint = obj as LinkPoint;

            return linkerPoint != null && Equals(linkerPoint);
        }

        private bool Equals(LinkPoint other)
        {
            // The container name compares ordinally and case-sensitively, while the hash code uses
            // its case-sensitive hash, which stays consistent.
            return string.Equals(ContainerName, other.ContainerName)
                && NodeIndex == other.NodeIndex
                && string.Equals(Value, other.Value, StringComparison.InvariantCulture);
        }

        /// <summary>
        /// Возвращает хэшкод по объекту.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = ContainerName != null ? ContainerName.GetHashCode() : 0;
                hashCode = hashCode * 397 ^ NodeIndex.GetHashCode();
                // Value compares by culture, case-sensitively, but is upper-cased for the hash, so
                // equal points always hash the same.
                return hashCode * 397 ^ (Value != null ? Value.ToUpperInvariant().GetHashCode() : 0);
            }
        }

        private bool IsStorageParameter()
        {
            return string.Equals(ContainerName, "PARAM", StringComparison.Ordinal);
        }
    }
}

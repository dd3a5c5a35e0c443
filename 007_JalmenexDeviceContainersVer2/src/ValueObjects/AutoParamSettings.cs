using System;
using System.FastExtensions;
using Jalmenex.DeviceContainersVer2.Entities;

namespace Jalmenex.DeviceContainersVer2.ValueObjects
{
    /// <summary>
    /// Параметры, необходимые для разбора секции AUTOPARAM.
    /// </summary>
    public sealed class AutoParamSettings
    {
        /// <summary>
        /// Номер регистра узла, с которого начинается опрос, считанный из исходного файла.
        /// </summary>
        public int StartModbusRegister { get; }

        /// <summary>
        /// Смещение от номера последнего опрашиваемого регистра, считанное из исходного файла.
        /// </summary>
        public int ExpOffset { get; }

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="startModbusRegister">Номер регистра узла, с которого начинается опрос.</param>
        /// <param name="expOffset">Смещение от номера последнего опрашиваемого регистра.</param>
        public AutoParamSettings(int startModbusRegister, int expOffset)
        {
            StartModbusRegister = startModbusRegister;

            ExpOffset = expOffset;
        }

        /// <summary>
        /// Создаёт объект <see cref="AutoParamSettings"/> из описания секции AUTOPARAM.
        /// </summary>
        /// <param name="autoParam">Описание секции AUTOPARAM.</param>
        /// <returns>Объект на основе описания.</returns>
        public static AutoParamSettings FromAutoParamDescriptionItem(DescriptionItem autoParam)
        {
            // A null description is not rejected here and goes on to the section wrapper; only a
            // non-null node whose tag is not exactly "AUTOPARAM" (case-sensitive) is refused.
            if (autoParam != null && !string.Equals(autoParam.Tag, "AUTOPARAM", StringComparison.InvariantCulture))
            {
                throw new InvalidOperationException();
            }

            var autoParamSection = new AutoParamSection(autoParam);

            try
            {
                var startRegister = autoParamSection.GetStartModbusRegister();

                // A missing start register becomes 0 rather than an error, so an absent value and
                // an explicit 0 give equal settings.
                var startRegisterValue = startRegister == null ? 
                    default(int) : 
                    startRegister.ParseWithHexRecognitionAsInt();

                var offset = autoParamSection.GetExpOffset();

                // A missing offset likewise becomes 0.
                var offsetValue = offset == null ?
                    default(int) : 
                    offset.ParseWithHexRecognitionAsInt();

                return new AutoParamSettings(startRegisterValue, offsetValue);
            }
            catch (FormatException)
            {
                // Only format errors are turned into the readable section error; any other
                // exception from parsing passes through unchanged.
                throw new InvalidOperationException(Properties.Resources.AutoParamSectionContainsError);
            }
        }

        /// <see cref="object.Equals(object)"/>
        public override bool Equals(object obj)
        {
            // The type test rejects null and other types before the cast, so the private overload
            // never receives null.
            return obj is AutoParamSettings && Equals((AutoParamSettings) obj);
        }

        /// <see cref="Equals(object)"/>
        private bool Equals(AutoParamSettings other)
        {
            return StartModbusRegister == other.StartModbusRegister && ExpOffset == other.ExpOffset;
        }

        /// <see cref="object.GetHashCode()"/>
        public override int GetHashCode()
        {
            // Multiplication binds tighter than XOR, so the start register is scaled before
            // mixing; for example, 1 and 2 give 397 ^ 2 = 399.
            return StartModbusRegister * 397 ^ ExpOffset;
        }

        /// <see cref="object.ToString()"/>
        public override string ToString()
        {
            return $"{nameof(AutoParamSettings)} [{nameof(StartModbusRegister)}={StartModbusRegister}, {nameof(ExpOffset)}={ExpOffset}]";
        }
    }
}

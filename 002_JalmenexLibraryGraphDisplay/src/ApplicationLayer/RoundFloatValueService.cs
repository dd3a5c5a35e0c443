using System;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer
{
    /// <summary>
    /// Округляет значение до заданного числа знаков после запятой.
    /// </summary>
    public class RoundFloatValueService
    {
        public bool IsRoundingRequired(double value, int precision) => Round(value, precision) != value;

        public double Round(double value, int precision) => Math.Round(value, precision, MidpointRounding.AwayFromZero);
    }
}

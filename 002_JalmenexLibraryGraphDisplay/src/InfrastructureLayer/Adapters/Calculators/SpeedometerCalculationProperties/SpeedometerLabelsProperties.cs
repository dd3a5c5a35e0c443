/*
 * Settings for the dial's value labels; TextFormat is rebuilt on every read from Precision and
 * HideInsignificantZeros.
 */
using System.Text;
using System.Windows.Media;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Calculators.SpeedometerCalculationProperties
{
    internal class SpeedometerLabelsProperties
    {
        public bool IsVisible { get; set; }

        public int FontSize { get; set; }

        public Color Foreground { get; set; }

        public int Precision { get; set; }

        public bool HideInsignificantZeros { get; set; }

        public string TextFormat => GetLabelFormat(Precision);

        private string GetLabelFormat(int precision)
        {
            // Precision 3 gives 0.### when insignificant zeros are hidden, so 1.5 renders as 1.5,
            // and 0.000 otherwise, so it renders as 1.500.
            var sb = new StringBuilder("0.");
            for (int i = 0; i < precision; i++)
            {
                sb.Append(HideInsignificantZeros ? '#' : '0');
            }

            return sb.ToString();
        }
    }
}

using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer
{
    internal sealed class CalculatePollingParametersService
    {
        /// <summary>
        /// Вычисление параметров опроса std-slot для контрола стрелки.
        /// <param name="request">Параметры для вычисления времени опроса.</param>
        /// <returns>Результат вычисления параметров опроса slot-a графического элемента.</returns>
        /// </summary>
        public CalculatePollingParametersResponse Calculate(CalculatePollingParametersRequest request)
        {
            double pollingPixelsTimeLength = request.ControlWidth - 2 * request.BorderThickness - 2 * request.Padding;

            // With no usable pixels the original time is kept at a rate of 1.
            if (pollingPixelsTimeLength <= 0)
            {
                return new CalculatePollingParametersResponse(1, (int)request.PollingTime);
            }

            double timeRateMs = Math.Ceiling(request.PollingTime / pollingPixelsTimeLength);
            double newPollingTime = Math.Ceiling(request.PollingTime / timeRateMs);

            return new CalculatePollingParametersResponse((int)timeRateMs, (int)newPollingTime);
        }
    }
}

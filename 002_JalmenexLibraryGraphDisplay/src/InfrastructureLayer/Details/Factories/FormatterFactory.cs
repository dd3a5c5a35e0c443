/*
 * Builds visualization formatters and visualization resource formatters. The constructor creates
 * the types repository (from the configuration's display type) and the device image manager once.
 * Every formatter this factory makes receives those same instances, so they share that state. The
 * converters manager and the image converter are created new on each call.
 */
using Jalmenex.BinaryVisualizationFormat.Application;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters;
using Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters;
using Jalmenex.BinaryVisualizationFormat.Infrastructure.Details;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Factories
{
    /// <summary>
    /// Фабрика форматировщиков визуализации.
    /// </summary>
    internal class FormatterFactory : IFormatterFactory
    {
        /// <summary>
        /// DisplayType is read once, in the constructor. Encoding is read again on each
        /// CreateVisualizationFormatter call.
        /// </summary>
        private readonly IDeviceFormattingConfiguration _configuration;
        private readonly IVisualizationTypesRepository _visualizationTypesRepository;
        private readonly IDeviceImageManager _deviceImageManager;
        private readonly IVariableSelector _variableSelector;
        private readonly IReadOnlyThemeManager _themeManager;

        /// <summary>
        /// Инициализирует объект.
        /// </summary>
        /// <param name="configuration">Конфигурация форматирования.</param>
        /// <param name="variableSelector">Механизм поиска.</param>
        /// <param name="themeManager">Управляющий схемами визуализации.</param>
        internal FormatterFactory(IDeviceFormattingConfiguration configuration, IVariableSelector variableSelector, IReadOnlyThemeManager themeManager)
        {
            _configuration = configuration;
            _variableSelector = variableSelector;
            // Both CreateVisualizationFormatter and CreateVisualizationResourcesFormatter pass
            // this same instance. They do the same with the image manager on the next line.
            _visualizationTypesRepository = new VisualizationTypesRepository(configuration.DisplayType, new ReadObjectIdsService());
            _deviceImageManager = new DeviceImageManager();
            _themeManager = themeManager;
        }

        /// <summary>
        /// Создает форматировщик визуализации.
        /// </summary>
        public IVisualizationFormatter CreateVisualizationFormatter()
        {
            // A new converters manager is built from the configuration's current encoding on each
            // call. Only its TypeConverters reach the formatter.
            var convertersManager = new ConvertersManager(_configuration.Encoding);
            return new VisualizationFormatter(_configuration, _visualizationTypesRepository, _variableSelector,
                convertersManager.TypeConverters, _deviceImageManager, _themeManager);
        }

        /// <summary>
        /// Создает форматировщик ресурсов визуализации.
        /// </summary>
        /// <param name="imageRepository">Репозиторий изображений устройства.</param>
        public IVisualizationResourcesFormatter CreateVisualizationResourcesFormatter(IDeviceImageRepository imageRepository)
        {
            // The caller supplies the image repository on each call. The types repository and
            // image manager come from the factory.
            var imageConverter = new ImageConverter();
            var imageCollectionFormatter = new ImageCollectionFormatter(_visualizationTypesRepository, imageConverter, _deviceImageManager);
            return new VisualizationResourcesFormatter(imageCollectionFormatter, _visualizationTypesRepository, imageRepository);
        }
    }
}

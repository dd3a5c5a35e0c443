/*
 * Creates visualization formatters and resource formatters from an injected configuration,
 * variable selector and theme manager. The constructor builds one types repository and one device
 * image manager, and every formatter this factory creates shares them.
 * CreateVisualizationFormatter builds a new converters manager on each call.
 * CreateVisualizationResourcesFormatter builds a new image collection formatter around the image
 * repository the caller supplies.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.BinaryVisualizationFormat.Application;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters;
using Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters;
using Jalmenex.BinaryVisualizationFormat.Infrastructure.Details;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Factories;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Factories;

internal class FormatterFactory : IFormatterFactory
{
   private readonly IDeviceFormattingConfiguration _configuration;
   
   private readonly IVisualizationTypesRepository _visualizationTypesRepository;
   
   private readonly IDeviceImageManager _deviceImageManager;
   
   private readonly IVariableSelector _variableSelector;

   private readonly IReadOnlyThemeManager _themeManager;
   
   internal FormatterFactory(IDeviceFormattingConfiguration configuration, IVariableSelector variableSelector, IReadOnlyThemeManager themeManager)
   {
      _configuration = configuration;
      _variableSelector = variableSelector;

      // The repository is built only once, from the display type the configuration holds at
      // construction. Changing DisplayType afterwards does not affect formatters made later.
      _visualizationTypesRepository = new VisualizationTypesRepository(configuration.DisplayType,
         new ReadObjectIdsService());
      
      _deviceImageManager = new DeviceImageManager();

      _themeManager = themeManager;
   }
   
   public IVisualizationFormatter CreateVisualizationFormatter()
   {
      // By contrast, Encoding is read again on every call, so each formatter gets converters for
      // the encoding that is current when it is created.
      var convertersManager = new ConvertersManager(_configuration.Encoding);

      return new VisualizationFormatter(_configuration, _visualizationTypesRepository, _variableSelector,
         convertersManager.TypeConverters, _deviceImageManager, _themeManager);
   }

   public IVisualizationResourcesFormatter CreateVisualizationResourcesFormatter(IDeviceImageRepository imageRepository)
   {
      // A new ImageConverter is created on each call, but the repository and image manager are the
      // same shared instances the visualization formatter uses.
      var imagesFormatter = new ImageCollectionFormatter(_visualizationTypesRepository, new ImageConverter(), _deviceImageManager);
      
      return new VisualizationResourcesFormatter(imagesFormatter, _visualizationTypesRepository, imageRepository);
   }
}

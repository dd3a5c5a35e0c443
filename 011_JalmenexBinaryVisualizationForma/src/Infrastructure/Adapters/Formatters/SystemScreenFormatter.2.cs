using System.Collections.Generic;
using System.Linq;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.GraphicInterfaces;
using JalmenexFormatTreePacker;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    /// <summary>
    /// форматтер для форматирования экрана
    /// </summary>
    internal class SystemScreenFormatter : IObjectFormatter<IGraphicScreen>
    {
        /// <summary>
        /// имя бинарного объекта для форматированного экрана
        /// </summary>
        private const string screenObjectName = "VisualEditorModel";

        /// <summary>
        /// получатель id бинарных объектов и аттрибутов
        /// </summary>
        private readonly IVisualizationTypesRepository _visualizationTypesRepository;

        /// <summary>
        /// менеджер бинарных объектов
        /// </summary>
        private readonly ICommonVisualizationEntitiesManager _visualizationEntitiesManager;

        /// <summary>
        /// форматтер для контролов
        /// </summary>
        private readonly IObjectFormatter<IControl> _controlFormatter;
        
        /// <summary>
        /// конструктор форматтера экрана
        /// </summary>
        /// <param name="visualizationTypesRepository">получатель id бинарных объектов и аттрибутов</param>
        /// <param name="visualizationEntitiesManager">менеджер бинарных объектов</param>
        /// <param name="controlFormatter">форматтер для контролов</param>
        public SystemScreenFormatter(IVisualizationTypesRepository visualizationTypesRepository,
            ICommonVisualizationEntitiesManager visualizationEntitiesManager,
            IObjectFormatter<IControl> controlFormatter)
        {
            // Dependencies are stored without null checks.
            _visualizationTypesRepository = visualizationTypesRepository;
            _visualizationEntitiesManager = visualizationEntitiesManager;
            _controlFormatter = controlFormatter;
        }
        

        /// <summary>
        /// конвертация экрана индикатора в бинарный формат .otp
        /// </summary>
        /// <param name="screen">конвертируемый экран</param>
        /// <returns>объект FormatObject, представляющий бинарный формат .otp для конвертированного экрана</returns>
        public FormatObject MakeFormattedObject(IGraphicScreen screen)
        {
            // The object type code is looked up by the name "VisualEditorModel" rather than being
            // a fixed byte.
            byte id = _visualizationTypesRepository.GetObjectTypeId(screenObjectName);
            // The screen's object id comes from the manager for that screen's Id, not from the
            // generator. This keeps the id tied to the screen.
            ushort formatId = _visualizationEntitiesManager.GetScreenId(screen.Id);

            // Controls become children in the order of ControlElements. The screen object itself
            // carries no attributes.
            return new FormatObject(
                screen.ControlElements.Select(item => _controlFormatter.MakeFormattedObject(item)).ToList(),
                new List<FormatAttribute>(), id, formatId);

        }
    }
}

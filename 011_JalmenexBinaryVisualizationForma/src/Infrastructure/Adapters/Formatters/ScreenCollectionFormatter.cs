/*
 * Builds the single ScreensManager FormatObject that holds every screen. Screens that are not
 * IUserGraphicScreen are formatted first by the system-screen formatter, then user screens by the
 * screen formatter, each in input order. The manager object always carries the current theme's id.
 * System screens add a loading-screen reference, and user screens add a start-screen reference
 * plus two variable counts. Screen, theme and variable ids come from the shared
 * ICommonVisualizationEntitiesManager, while the manager object's own id is drawn from the
 * generator last. Reference counting runs only after all user screens have been formatted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.BinaryVisualizationFormat.Application;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.BinaryVisualizationFormat.Domain.Constants;
using Jalmenex.GraphicInterfaces;
using JalmenexFormatTreePacker;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    internal class ScreenCollectionFormatter : IObjectFormatter<IEnumerable<IGraphicScreen>>
    {
        /// <summary>
        /// Names used to look up, in the types repository, the manager's object type and the type
        /// ids of its loading-screen and start-screen attributes.
        /// </summary>
        private const string ScreensManagerName = "ScreensManager";
        private const string LoadingScreenAttributeName = "LoadingScreen";
        private const string StartScreenAttributeName = "StartScreen";

        private readonly IIdGenerator _idGenerator;
        private readonly IObjectFormatter<IUserGraphicScreen> _screenFormatter;
        private readonly ICommonVisualizationEntitiesManager _variableManager;
        private readonly IVisualizationTypesRepository _visualizationTypesRepository;
        private readonly IVisualizationRoot _root;
        private readonly IObjectFormatter<IGraphicScreen> _systemScreenFormatter;
        private readonly IReadOnlyThemeManager _themeManager;
        private readonly CalculateVariablesReferencesService _calculateVariablesReferencesService;

        public ScreenCollectionFormatter(
            IIdGenerator idGenerator,
            IObjectFormatter<IUserGraphicScreen> screenFormatter,
            ICommonVisualizationEntitiesManager variableManager,
            IVisualizationTypesRepository visualizationTypesRepository,
            IVisualizationRoot root,
            CalculateVariablesReferencesService calculateVariablesReferencesService,
            IObjectFormatter<IGraphicScreen> systemScreenFormatter,
            IReadOnlyThemeManager themeManager)
        {
            _idGenerator = idGenerator ?? throw new ArgumentNullException(nameof(idGenerator));
            _screenFormatter = screenFormatter ?? throw new ArgumentNullException(nameof(screenFormatter));
            _variableManager = variableManager ?? throw new ArgumentNullException(nameof(variableManager));
            _visualizationTypesRepository = visualizationTypesRepository ??
            throw new ArgumentNullException(nameof(visualizationTypesRepository));
            _root = root ?? throw new ArgumentNullException(nameof(root));
            _calculateVariablesReferencesService = calculateVariablesReferencesService;
            _systemScreenFormatter = systemScreenFormatter ?? throw new ArgumentNullException(nameof(systemScreenFormatter));
            _themeManager = themeManager ?? throw new ArgumentNullException(nameof(themeManager));
        }

        public FormatObject MakeFormattedObject(IEnumerable<IGraphicScreen> screens)
        {
            // Materialized once, so the two filters below read a list rather than enumerating the
            // input twice.
            List<IGraphicScreen> screensAsList = screens.ToList();

            // The split is made by runtime type: anything not implementing IUserGraphicScreen
            // counts as a system screen, so each input screen lands in exactly one of the two
            // lists.
            List<IGraphicScreen> systemScreens = screensAsList
                .Where(screen => (screen is IUserGraphicScreen) == false)
                .ToList();

            List<IUserGraphicScreen> visualScreens = screensAsList
                .OfType<IUserGraphicScreen>()
                .ToList();

            List<FormatObject> screenFormatObject = new List<FormatObject>();
            List<FormatAttribute> collectionAttributes = new List<FormatAttribute>();

            // Written on every call, even with no screens, as a constant two-byte ushort value.
            ushort themeId = _variableManager.GetThemeId(_themeManager.CurrentTheme.Id);
            FormatAttribute themeIdAttribute = new FormatAttribute(
                ScreensManagerAttributeId.ThemeReference,
                AttributeFormatter.ValueTypeAndAttributeToSingleByte(AttributeFormatter.ConstantValueAttributeType,
                    AttributeFormatter.GetValueTypeBinary(typeof(ushort))),
                BitConverter.GetBytes(themeId));

            collectionAttributes.Add(themeIdAttribute);

            if (systemScreens.Any())
            {
                screenFormatObject.AddRange(systemScreens.Select(_systemScreenFormatter.MakeFormattedObject));

                // The first system screen in input order becomes the loading screen. For example,
                // with inputs [system A, user B, system C], A is referenced by its manager screen
                // id.
                IGraphicScreen loadingScreen = systemScreens.FirstOrDefault() ?? throw new InvalidOperationException();
                ushort loadingScreenId = _variableManager.GetScreenId(loadingScreen.Id);

                FormatAttribute loadingScreenAttribute = new FormatAttribute(
                    _visualizationTypesRepository.GetAttributeTypeId(ScreensManagerName, LoadingScreenAttributeName),
                    AttributeFormatter.VidReferenceType, BitConverter.GetBytes(loadingScreenId));
                collectionAttributes.Add(loadingScreenAttribute);
            }

            if (visualScreens.Any())
            {
                screenFormatObject.AddRange(visualScreens.Select(_screenFormatter.MakeFormattedObject));

                // Runs after the user screens are formatted. Its result is written below as
                // AllVariableReferences, cast to ushort.
                int variablesWithoutDuplicateCount = _calculateVariablesReferencesService.CalculateAllReferences();

                // The start screen is the first of the root's UserScreens, not the first of the
                // screens argument; First throws InvalidOperationException when the root has none.
                ushort screenId = _variableManager.GetScreenId(_root.UserScreens.First().Id);
                FormatAttribute startScreenAttribute = new FormatAttribute(
                    _visualizationTypesRepository.GetAttributeTypeId(ScreensManagerName, StartScreenAttributeName),
                    AttributeFormatter.VidReferenceType, BitConverter.GetBytes(screenId));
                collectionAttributes.Add(startScreenAttribute);
                // AllVariablesCount is the number of variables the manager reports as in use; any
                // count above 65535 wraps in the ushort cast.
                collectionAttributes.Add(new FormatAttribute(ScreensManagerAttributeId.AllVariablesCount,
                    AttributeFormatter.ValueTypeAndAttributeToSingleByte(AttributeFormatter.ConstantValueAttributeType,
                        AttributeFormatter.GetValueTypeBinary(typeof(ushort))),
                    BitConverter.GetBytes((ushort)_variableManager.VariablesInUse.Count())));
                collectionAttributes.Add(new FormatAttribute(ScreensManagerAttributeId.AllVariableReferences,
                    AttributeFormatter.ValueTypeAndAttributeToSingleByte(AttributeFormatter.ConstantValueAttributeType,
                        AttributeFormatter.GetValueTypeBinary(typeof(ushort))),
                    BitConverter.GetBytes((ushort)variablesWithoutDuplicateCount)));
            }

            // With no screens at all, the result has no children and only the theme attribute.
            FormatObject screensCollectionGroup =
                new FormatObject(screenFormatObject, collectionAttributes,
                    _visualizationTypesRepository.GetObjectTypeId(ScreensManagerName),
                    _idGenerator.GetNextId());

            return screensCollectionGroup;
        }
    }
}

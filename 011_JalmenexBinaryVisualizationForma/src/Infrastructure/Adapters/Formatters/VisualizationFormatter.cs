/*
 * Builds the whole visualization as one tree of FormatObjects for the binary packer.
 * MakeFormattedObject first assigns ids to every visualization entity through a
 * CommonVisualizationEntitiesManager. It then runs one private Create* method per section, and
 * each method wires up a chain of formatters that share the same manager and IdGenerator, so
 * object ids are unique across the tree. The sections go under a Visualization root with a version
 * attribute, returned with a lazily built list that describes each variable in use.
 */
using JalmenexFormatTreePacker;
using Jalmenex.BinaryVisualizationFormat.Application;
using Jalmenex.BinaryVisualizationFormat.Application.BoundaryObjects;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.GraphicInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    public class VisualizationFormatter : IVisualizationFormatter
    {
        private readonly IDeviceFormattingConfiguration _configuration;
        private readonly IVisualizationTypesRepository _visualizationTypesRepository;
        private readonly IVariableSelector _selector;
        private readonly IDeviceImageManager _deviceImageManager;
        private readonly IReadOnlyThemeManager _themeManager;
        /// <summary>
        /// Converters from a value's Type to its byte encoding. They are handed to the menu,
        /// string, trend, axis, parameter, attribute and theme formatters.
        /// </summary>
        private readonly Dictionary<Type, Func<object, ICommonVisualizationEntitiesManager, byte[]>> _typeConverters;
        /// <summary>
        /// Byte type ids written for variable types: Bit 1, Int16 3, Int32 4, Float 5, Composite 0;
        /// Text has no entry. The attribute and variable formatters share this map.
        /// </summary>
        private readonly Dictionary<VariableType, byte> _variableTypeIds;

        public VisualizationFormatter(IDeviceFormattingConfiguration configuration,
            IVisualizationTypesRepository visualizationTypesRepository,
            IVariableSelector selector,
            Dictionary<Type, Func<object, ICommonVisualizationEntitiesManager, byte[]>> typeConverters,
            IDeviceImageManager deviceImageManager,
            IReadOnlyThemeManager themeManager)
        {
            _configuration = configuration;
            _visualizationTypesRepository = visualizationTypesRepository;
            _selector = selector;
            _typeConverters = typeConverters;
            _deviceImageManager = deviceImageManager;
            _themeManager = themeManager;
            _variableTypeIds = new Dictionary<VariableType, byte>
            {
                { VariableType.Bit, 1 },
                { VariableType.Int16, 3 },
                { VariableType.Int32, 4 },
                { VariableType.Float, 5 },
                { VariableType.Composite, 0 },
            };
        }

        FormatVisualizationResult IVisualizationFormatter.MakeFormattedObject(IVisualizationRoot root)
        {
            // One generator serves the whole call: its first id is 1, and GetNextId throws after
            // 65535. Every step below draws from it in sequence, so reordering the Create* calls
            // changes the ids in the output.
            var idGenerator = new IdGenerator(0, 65535);
            var userScreens = root.UserScreens.ToList();
            var systemScreens = root.SystemScreens.ToList();
            var visualizationEntitiesManager = new CommonVisualizationEntitiesManager(_selector);
            // Runs before any section formatter because they read ids from the manager; system
            // screens come first in the sequence, then user screens.
            visualizationEntitiesManager.AssignIdsToVisualizationEntities(systemScreens.Concat(userScreens),
                _themeManager, idGenerator);
            // Only user screens feed the action, string, trend, axis and parameter sections.
            // System screens take part only in id assignment and in the screen section.
            var actionsGroupsCollection =
                CreateActionsCollection(userScreens, idGenerator, visualizationEntitiesManager);
            var stringsGroupsCollection = CreateStringsCollection(userScreens, idGenerator, visualizationEntitiesManager);
            var trendsGroupsCollection = CreateTrendCollection(userScreens, idGenerator, visualizationEntitiesManager);
            var axesGroupsCollection = CreateAxesCollection(userScreens, idGenerator, visualizationEntitiesManager);
            var parametersGroupsCollection =
                CreateParametersCollection(userScreens, idGenerator, visualizationEntitiesManager);
            var screensGroupsCollection =
                CreateScreenCollection(systemScreens, userScreens, idGenerator, visualizationEntitiesManager, root);

            // Built after the screen section although it is placed first in the child list, so its
            // ids come after those of the screens. It covers manager.VariablesInUse as it stands
            // at this point.
            var variablesGroupCollection = CreateVariablesCollection(idGenerator, visualizationEntitiesManager);
            var themesGroupCollection = CreateThemesCollection(idGenerator, visualizationEntitiesManager);

            // Child order in the root: variables, actions, strings, trends, axes, parameters when
            // present, themes, screens. The other sections are included even when empty.
            var childFormatObjects = new List<FormatObject>
            {
                variablesGroupCollection,
                actionsGroupsCollection,
                stringsGroupsCollection,
                trendsGroupsCollection,
                axesGroupsCollection
            };

            if (parametersGroupsCollection.ChildFormatObjects.Any())
            {
                childFormatObjects.Add(parametersGroupsCollection);
            }

            childFormatObjects.Add(themesGroupCollection);
            childFormatObjects.Add(screensGroupsCollection);

            // Root version attribute; VisualizationResourcesFormatter builds one with the same
            // type lookup, 25 and single byte 1.
            var attribute = new FormatAttribute(_visualizationTypesRepository.GetAttributeTypeId("Visualization", "Version"),
                25, new byte[] { 1 });

            // The root takes the last id drawn, after every section has been built.
            var rootFormatObject = new FormatObject(childFormatObjects, new List<FormatAttribute>{attribute},
                _visualizationTypesRepository.GetObjectTypeId("Visualization"), idGenerator.GetNextId());

            // Select is deferred: each variable's data, including its id and read/write flag from
            // the manager, is computed when the result is enumerated, not here.
            var uniqueIdToIdMap = visualizationEntitiesManager.VariablesInUse
                .Select(variable => new VisualizationVariableData(variable.Id, visualizationEntitiesManager.GetVariableId(variable.Id), variable.Type, visualizationEntitiesManager.IsVariableReadWrite(variable.Id)));

            return new FormatVisualizationResult(rootFormatObject, uniqueIdToIdMap);
        }

        /// <summary>
        /// Actions and screen transitions are formatted into one collection; the group formatters
        /// receive the configured device version.
        /// </summary>
        private FormatObject CreateActionsCollection(IEnumerable<IUserGraphicScreen> screens,
            IIdGenerator idGenerator, ICommonVisualizationEntitiesManager manager)
        {
            var actionFormatter = new ActionsGroupsFormatter(
                new ActionsGroupFormatter(new ActionFormatter(idGenerator, manager),
                    idGenerator, _configuration.Version),
                idGenerator,
                manager);
            var screenTransitionFormatter = new ScreenTransitionFormatter(idGenerator, manager);
            var screenTransitionsFormatter = new ScreenTransitionsFormatter(idGenerator,
                screenTransitionFormatter, _configuration.Version);
            var actionsCollectionFormatter = new ActionsCollectionFormatter(new ScreensTransitionsGroupFormatter(
                    idGenerator, manager, screenTransitionsFormatter),
                actionFormatter);
            return actionsCollectionFormatter.MakeFormattedObject(screens);
        }

        /// <summary>
        /// Strings and menus share one collection formatter; the menu element and string group
        /// formatters also get the type converters.
        /// </summary>
        private FormatObject CreateStringsCollection(IEnumerable<IUserGraphicScreen> screens,
            IIdGenerator idGenerator, ICommonVisualizationEntitiesManager manager)
        {
            var menuElementFormatter = new MenuElementFormatter(idGenerator, manager, _typeConverters);
            var menuFormatter = new MenuFormatter(menuElementFormatter, idGenerator);
            var stringGroupItemFormatter = new StringGroupItemFormatter(idGenerator);
            var stringGroupFormatter = new StringGroupFormatter(stringGroupItemFormatter,
                idGenerator, _typeConverters, _configuration.Version);

            var stringsGroupCollectionFormatter = new StringsCollectionFormatter(stringGroupFormatter,
                menuFormatter, manager, idGenerator);

            return stringsGroupCollectionFormatter.MakeFormattedObject(screens);
        }

        private FormatObject CreateTrendCollection(IEnumerable<IUserGraphicScreen> screens,
            IIdGenerator idGenerator, ICommonVisualizationEntitiesManager manager)
        {
            var trendFormatter = new TrendFormatter(idGenerator, _typeConverters, manager);
            var trendGroupFormatter = new TrendGroupFormatter(idGenerator, trendFormatter);
            var trendsGroupCollectionFormatter = new TrendCollectionFormatter(trendGroupFormatter,
                manager,
                idGenerator);

            return trendsGroupCollectionFormatter.MakeFormattedObject(screens);
        }

        private FormatObject CreateAxesCollection(IEnumerable<IUserGraphicScreen> screens,
            IIdGenerator idGenerator, ICommonVisualizationEntitiesManager manager)
        {
            var axisFormatter = new AxisFormatter(idGenerator, _typeConverters);
            var axesGroupFormatter = new AxesGroupFormatter(idGenerator, axisFormatter);
            var axesGroupCollectionFormatter = new AxesCollectionFormatter(axesGroupFormatter, manager,
                idGenerator);

            return axesGroupCollectionFormatter.MakeFormattedObject(screens);
        }

        private FormatObject CreateParametersCollection(IEnumerable<IUserGraphicScreen> screens,
            IIdGenerator idGenerator, ICommonVisualizationEntitiesManager manager)
        {
            ParameterFormatter parameterFormatter = new ParameterFormatter(idGenerator, _typeConverters, manager);

            var parameterGroupFormatter = new ParameterGroupFormatter(idGenerator, parameterFormatter);

            var parameterCollectionFormatter = new ParameterCollectionFormatter(parameterGroupFormatter, manager,
                idGenerator);

            return parameterCollectionFormatter.MakeFormattedObject(screens);
        }

        /// <summary>
        /// Variable references are counted over user screens only, through GraphicScreenRepository,
        /// while the collection formatter receives system screens followed by user screens.
        /// ZOrderIsDirect goes to the screen formatter only.
        /// </summary>
        private FormatObject CreateScreenCollection(IReadOnlyList<IGraphicScreen> systemScreens,
            IReadOnlyList<IUserGraphicScreen> userScreens, IIdGenerator idGenerator,
            ICommonVisualizationEntitiesManager manager, IVisualizationRoot root)
        {
            var graphicScreenRepository = new GraphicScreenRepository(userScreens);
            var calculateVariablesReferencesService = new CalculateVariablesReferencesService(graphicScreenRepository);
            var attributeFormatter = new AttributeFormatter(_visualizationTypesRepository, manager,
                _typeConverters, _variableTypeIds, _deviceImageManager);
            var controlFormatter =
                new ControlFormatter(attributeFormatter, idGenerator, _visualizationTypesRepository);
            var deviceButtonsFormatter =
                new DeviceButtonsFormatter(attributeFormatter, idGenerator, _visualizationTypesRepository);
            var screenFormatter =
                new ScreenFormatter(attributeFormatter, idGenerator, _visualizationTypesRepository, manager,
                    calculateVariablesReferencesService, controlFormatter, deviceButtonsFormatter, _configuration.ZOrderIsDirect);
            var systemScreenFormatter = new SystemScreenFormatter(_visualizationTypesRepository, manager, controlFormatter);
            var screenCollectionFormatter = new ScreenCollectionFormatter(idGenerator, screenFormatter, manager, _visualizationTypesRepository,
                root, calculateVariablesReferencesService, systemScreenFormatter, _themeManager);
            return screenCollectionFormatter.MakeFormattedObject(systemScreens.Concat(userScreens));
        }

        private FormatObject CreateVariablesCollection(IIdGenerator idGenerator,
            ICommonVisualizationEntitiesManager manager)
        {
            // A fresh calculator starts at address 0 on every call, so offsets restart for each
            // visualization and follow the order in which the variable formatter requests them.
            IMemoryAddressCalculator memoryAddressCalculator = new PrMemoryAddressCalculator();
            var variableFormatter =
                new VariablesFormatter(manager, memoryAddressCalculator, _visualizationTypesRepository, _variableTypeIds);
            var variablesCollectionFormatter = new VariablesCollectionFormatter(variableFormatter, _visualizationTypesRepository,
                 idGenerator);
            return variablesCollectionFormatter.MakeFormattedObject(manager.VariablesInUse);
        }

        private FormatObject CreateThemesCollection(IIdGenerator idGenerator, ICommonVisualizationEntitiesManager manager)
        {
            // Only the current theme is formatted, as a one-element list.
            var themes = new List<IReadOnlyTheme>{ _themeManager.CurrentTheme };

            var themeFormatter = new ThemeCollectionFormatter(new ThemeFormatter(_typeConverters, manager), idGenerator);
            return themeFormatter.MakeFormattedObject(themes);
        }
    }
}

/*
 * Turns a visualization root into one binary configuration blob. It numbers the entities, formats
 * variables, actions, dynamic strings and screens into a tree of FormatObjects under a
 * Visualization root, packs that tree with FormatPacker, and appends the image resource bytes
 * collected along the way. The blob goes to the compilation resource manager under a fixed
 * register and file name, and it is also written, with a text dump, to the compilation folder. The
 * class also serves as the IPackerFacade given to the attribute formatter, through which variable
 * ids are looked up and images converted. One IdGenerator per Build is shared by all formatters,
 * so their object ids come from a single sequence.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Jalmenex.FtVisualizationFormatAdapter.Formatters;
using Jalmenex.FtVisualizationFormatAdapter.Properties;
using Jalmenex.GraphicInterfaces;
using JalmenexFormatTreePacker;
using IIdGenerator = Jalmenex.FtVisualizationFormatAdapter.Interfaces.IIdGenerator;


namespace Jalmenex.FtVisualizationFormatAdapter
{
    public class SerializeAdapter : IPackerFacade
    {
        /// <summary>
        /// Created here rather than injected; every formatter in Build receives this same instance,
        /// so ids registered through it are visible to all of them.
        /// </summary>
        private readonly CommonVisualizationEntitiesManager _variableManager;
        private readonly string _compilationPath;
        private readonly IDeviceFormattingConfiguration _configuration;
        private readonly Dictionary<Type, Func<object, IPackerFacade, byte[]>> _typeConverters;
        private readonly VisualizationResourcesRepository _visualizationResourcesRepo;
        private readonly IVisualizationTypesRepository _visualizationTypesRepository;
        /// <summary>
        /// Register and file name under which the compiled blob is given to the resource manager;
        /// the file name is reused for the debug copy on disk.
        /// </summary>
        private const ushort _visualizationFileRegisterInDevice = 0x6000;
        private const string _visualizationFileNameInDevice = "ConfigBin.bin";

        private readonly FormatPacker _objSerializer = new FormatPacker();

        public SerializeAdapter(
            Dictionary<Type, Func<object, IPackerFacade, byte[]>> typeConverters,
            Dictionary<Guid, byte[]> usedResourcesDictionary,
            string compilationPath,
            IVariableSelector selector,
            IDeviceFormattingConfiguration configuration
            )
        {
            _variableManager = new CommonVisualizationEntitiesManager(selector);
            _typeConverters = typeConverters ?? throw new ArgumentNullException(nameof(typeConverters));
            _visualizationResourcesRepo = new VisualizationResourcesRepository(usedResourcesDictionary);
            _configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
            // The display type from the configuration selects which target's table of type ids is
            // loaded.
            _visualizationTypesRepository = new VisualizationTypesRepository(configuration.DisplayType);
            _compilationPath = compilationPath;
        }

        public void Build(IVisualizationRoot root, ICompilationResourcesManager resourceManager)
        {
            // A fresh generator and address calculator on each Build, so numbering and variable
            // addresses start over for every compilation.
            var idGenerator = new IdGenerator();
            var memoryAddrCalculator = new PR3XXMemoryAddressCalculator();

            // Image bytes are appended to ResourceFile while screens are formatted, and image
            // references are offsets into it, so it has to be empty before formatting starts.
            _visualizationResourcesRepo.ResourceFile.Clear();
            var screens = root.Screens.ToList();

            // With no screens, nothing is formatted, written or registered.
            if (screens.Count == 0)
            {
                return;
            }

            // Runs first so that the manager holds the entities' ids before any formatter receives
            // it.
            _variableManager.AssignIdsToVisualizationEntities(screens, root.GlobalStyle, idGenerator);

            // The order of these calls decides which ids each collection draws from the shared
            // generator.
            FormatObject actionCollection = CreateActionsCollection(screens, idGenerator, _variableManager);
            FormatObject strings = CreateStringsCollection(screens, idGenerator);

            var varsList = _variableManager.UsedIVarDescList.ToList();

            // Variable guids are passed in list order, and VariablesUidRepository numbers them one
            // after another from its low address, so the order of UsedIVarDescList fixes each
            // variable's uid.
            var visuExpGenerator = new VisuExpGenerator(new VariablesUidRepository(varsList.Select(v => v.Id)),
                                                        _configuration.VisualizationContainerTemplatePath,
                                                        _configuration.VisualizationContainerPath);
            visuExpGenerator.GenerateVisuExp(_compilationPath, varsList, resourceManager);

            //Создаем крупные компоненты форматированного представления
            var screenFormatter = new ScreenFormatter(new AttributeFormatter(_variableManager, _visualizationTypesRepository, this, _variableManager, _typeConverters), idGenerator, _visualizationTypesRepository, _variableManager, _configuration.ZOrderIsDirect);
            var screenCollectionFormatter = new ScreenCollectionFormatter(idGenerator, screenFormatter, _variableManager, _visualizationTypesRepository, root);
            var variableFormatter = new VariablesFormatter(_variableManager, memoryAddrCalculator, _visualizationTypesRepository);
            var collectionFormatter = new VariablesCollectionFormatter(variableFormatter, _visualizationTypesRepository, idGenerator);

            //Получаем крупные компоненты форматированного представления
            var varObjects = collectionFormatter.MakeFormattedObject(_variableManager.UsedIVarDescList);
            var screensObjects = screenCollectionFormatter.MakeFormattedObject(screens);

            //Формирование корневого элемента
            var visObjList = new List<FormatObject>
                             {
                                 varObjects,
                                 actionCollection,
                                 strings,
                                 screensObjects
                             };
            var versionAttribute = new FormatAttribute(_visualizationTypesRepository.GetAttributeTypeId("Visualization", "Version"), 25, new byte[] { 1 });
            
            // The root's id is drawn after every collection has been formatted, so it comes last
            // from the generator.
            var visualization = new FormatObject(visObjList,new List<FormatAttribute> {versionAttribute},
                _visualizationTypesRepository.GetObjectTypeId("Visualization"),
                idGenerator.GetUInt16Id());

            //Формирование и сохранение файла визуализации
            var fullConfig = new List<byte>();

            // Captures fullConfig and visualization, so it must only be called after fullConfig is
            // filled; the binary file then holds the same bytes as the registered resource.
            void DebugFileOutput()
            {
                File.WriteAllBytes(Path.Combine(_compilationPath, _visualizationFileNameInDevice), fullConfig.ToArray());
                File.WriteAllText(Path.Combine(_compilationPath, "ConfigBin.txt"), visualization.ToString());
            }
            // The packed object tree comes first, then the resource block; image references hold
            // offsets counted from the start of the resource block, not from the start of the
            // whole file.
            fullConfig.AddRange(_objSerializer.PackObj(visualization));
            fullConfig.AddRange(_visualizationResourcesRepo.ResourceFile);
            resourceManager.AddCompiledResource(fullConfig, _visualizationFileRegisterInDevice, _visualizationFileNameInDevice);

            
            // Runs on every build, after the resource has been registered.
            DebugFileOutput();
        }
        /// <summary>
        /// Wires the action and the transition formatter chains and lets one
        /// ActionsCollectionFormatter combine both for all screens; when called from Build, manager
        /// and _variableManager are the same object.
        /// </summary>
        private FormatObject CreateActionsCollection(IEnumerable<IGraphicScreen> screens,IIdGenerator idGenerator, ICommonVisualizationEntitiesManager manager)
        {
            var actionFormatter = new ActionFormatter(idGenerator, _variableManager);
            var actionsGpFormatter = new ActionsGroupFormatter(actionFormatter, idGenerator, _configuration.Version);
            var actionsGpsFormatter = new ActionsGroupsFormatter(actionsGpFormatter, idGenerator, _variableManager);

            var trFormatter = new ScreenTransitionFormatter(idGenerator, manager);

            var transitionsFormatter = new ScreenTransitionsFormatter(idGenerator, trFormatter, _configuration.Version);
            var transitionGroupFormatter = new ScreensTransitionsGroupFormatter(idGenerator, manager, transitionsFormatter);

            var actionsCollectionFormatter =
                new ActionsCollectionFormatter(
                    transitionGroupFormatter,
                    actionsGpsFormatter);
            return actionsCollectionFormatter.MakeFormattedObject(screens);
        }

        private FormatObject CreateStringsCollection(IEnumerable<IGraphicScreen> screens, IIdGenerator idGenerator)
        {
            // Collects every control property value, across all screens, that is an
            // IDynamicStringGroup; the cast to object lets OfType filter values of any type. The
            // query is lazy and runs when the collection formatter enumerates it.
            var dsControlProperties = screens.SelectMany(s=>s.ControlElements).SelectMany(c => c.Properties).Select(p=>(object)p.Value).OfType<IDynamicStringGroup>();
            var dsFormatter = new DynamicStringFormatter(idGenerator, _typeConverters);
            var dsGpFormatter = new DynamicStringGroupFormatter(dsFormatter, idGenerator, _configuration.Version);
            var strCollectionFormatter = new StringsCollectionFormatter(
                dsGpFormatter,
                _variableManager,
                idGenerator);
            return strCollectionFormatter.MakeFormattedObject(dsControlProperties);
        }


        /// <summary>
        /// IPackerFacade member that delegates to the manager, so it throws for a guid that has no
        /// variable id.
        /// </summary>
        public ushort GetVariableId(Guid variableGuid)
        {
            return _variableManager.GetVariableId(variableGuid);
        }

        
        /// <summary>
        /// imageName is not used; the image is identified only by its guid.
        /// </summary>
        public IEnumerable<byte> ConvertImage(Bitmap image, Guid imageGuid, string imageName)
        {
            return _visualizationResourcesRepo.ConvertImage(image, imageGuid);
        }
    }
}

/*
 * Supplies the visualization services for series-200 devices: a native size calculation, analysis
 * of the screen tree into a VisualizationStructure, and access to that tree. Both
 * AnalizeVisualization and GetVisualizationTree read the same lazily created VisualizationTree, so
 * whichever runs first builds it. Analysis numbers every screen by its position, then converts
 * each screen's control elements and transitions into visual properties. Transition targets are
 * resolved through those numbers.
 */
using Jalmenex.ExternalInterfaces;
using Jalmenex.General;
using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.Exceptions;
using Jalmenex.ProgrammableRelay.Interfaces;
using Jalmenex.ProgrammableRelay.VisualStructures;
using Jalmenex.Visualization.Entities;
using Jalmenex.Visualization.Helper.ScreensCopyPaste;
using Jalmenex.Visualization.Presenters;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.Visualization.Helper
{
    /// <summary>
    /// Фасад раскрывателя визуализации по умолчанию.
    /// </summary>
    internal sealed class DefaultVisualizationModuleFacade: BaseVisualizationModuleFacade
    {
        #region Private Fields

        private readonly IVisualizationFacade _visualFacade;
        /// <summary>
        /// Holds the tree lazily, so the copy/paste service and visualization facade are only used
        /// to build it on first access to Value.
        /// </summary>
        private readonly Lazy<VisualizationTree> _lazyVisualizationTree;

        #endregion //Private Fields

        #region Public Constructors

        /// <summary>
        /// Создает экземпляр класса DefaultVisualizationModuleFacade.
        /// </summary>
        /// <param name="visualFacade">Фасад раскрывателя визуализации.</param>
        /// <param name="screenCopyPasteService">Службы копирования экранов/вставкии экранов контроллера.</param>
        public DefaultVisualizationModuleFacade(IVisualizationFacade visualFacade, 
            ScreenCopyPasteService screenCopyPasteService)
        {
            _visualFacade = visualFacade ?? throw new ArgumentNullException("visualFacade");
            // The lambda captures the constructor parameters, so the tree is built from the same
            // facade stored in _visualFacade.
            _lazyVisualizationTree = new Lazy<VisualizationTree>(() => new VisualizationTree(visualFacade, screenCopyPasteService));
        }

        #endregion //Public Constructors
        #region Public Methods

        /// <summary>
        /// Возвращает требуемый объем памяти для визуализации.
        /// </summary>
        /// <param name="visualizationData">Синтезированный код визуализации.</param>
        /// <param name="constantData">Константные данные визуализации.</param>
        public override int GetVisualizationAllocatedSize(ICollection<byte> visualizationData, ICollection<byte> constantData)
        {
            // The collections are copied to arrays and passed with their counts, which always
            // match the array lengths.
            return Native.GetVisualizationSize(visualizationData.ToArray(), visualizationData.Count, 
                constantData.ToArray(), constantData.Count);
        }

        /// <summary>
        /// Фасад раскрывателя памяти/анализа визуализации для устройств серии ПРМ-200.
        /// </summary>
        /// <param name="buildingFacade">Фасад сборщика файла проекта.?</param>
        public override IVisualObject AnalizeVisualization(IBuilderFacade buildingFacade)
        {
            // Only a series-200 builder facade is accepted; any other builder facade, or null,
            // ends in InvalidOperationException.
            var facade = buildingFacade as ISeries200BuilderFacade;
            if (facade == null)
                throw new InvalidOperationException();
            //Получение абстрактных свойств визуализации.
            var visualAbstractProperties = new List<VisualBaseProperty>();
            // counter runs inside ToDictionary, so screens get indices 0, 1, 2… in the order of
            // screenShapes; with screens A, B, C the map is A→0, B→1, C→2. Two shapes whose
            // documents share a UniqueId make ToDictionary throw ArgumentException.
            var counter = 0;
            var screenShapes = _lazyVisualizationTree.Value.TreeNodeDescriptions
                .GetAllTreeNodeDescriptions()
                .OfType<LoopViewModel>()
                .SelectMany(item => item.GetScreenShapes()).ToList();
            var dictionaryScreens = screenShapes.Select(item => item.ScreenProperty.Screen)
                .ToDictionary(screen => screen.ScreenDocument.UniqueId, screen => counter++);
            var host = _visualFacade.Host;
            foreach (ScreenBaseShape screenBaseShape in screenShapes)
            {
                var screenProperty = (ScreenShapeProperty)screenBaseShape.ScreenProperty;
                var screen = screenProperty.Screen;
                var screenDocument = screen.ScreenDocument;
                var controlProperties = new List<VisualBaseProperty>();
                foreach(ControlElement control in screenDocument.GetControlElements().OfType<ControlElement>())
                {
                    try
                    {
                        // The exception is rethrown carrying the control's path from its screen,
                        // so the error names the offending element rather than just the reference.
                        controlProperties.AddRange(control.GetVisualObject(facade));
                    }
                    catch (InvalidReferenceException)
                    {
                        throw new InvalidReferenceException(control.GetPathFromScreenDevice(screen));
                    }
                }
                // Transitions whose screen number is ScreenDevice.Empty are dropped. A target
                // screen missing from the index map is bound as -1. The query is deferred, so the
                // lookups run only when the consumer enumerates it.
                var transitions = screenProperty.Transitions
                    .Where(transition => transition.NumberScreen.Value != ScreenDevice.Empty)
                    .Select(item => new TransitionVisualObject(
                        item.GetBindingToScreen(facade, targetScreen => 
                            dictionaryScreens.TryGetValue(targetScreen.ScreenDocument.UniqueId, out int value) ? value : -1),
                        item.GetBindingToCondition(facade)));
                visualAbstractProperties.Add(new ScreenVisualObject(transitions, controlProperties,
                    new ConstantProperty(1, 1, VariableType.Int8)));
            }
            // If the host returns no device description, the display passed to the structure is
            // null.
            var deviceDescription = host.GetDeviceDescription();
            //Создаем визуальный объект.
            return new VisualizationStructure(visualAbstractProperties,
                deviceDescription?.DeviceFamily.Display, null);
        }

        /// <summary>
        /// Возвращает дерево описаний узлов визуализации.
        /// </summary>
        public override IVisualizationTree GetVisualizationTree()
        {
            return _lazyVisualizationTree.Value;
        }

        #endregion //Public Methods
    }
}

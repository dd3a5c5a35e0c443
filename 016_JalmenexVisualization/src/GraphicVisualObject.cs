/*
 * Wraps a visualization module and a container builder facade as a visual object whose build step
 * is handed entirely to the module. The constructor rejects null for either dependency.
 * BuildToMemory ignores the stream and returns the incoming address unchanged.
 */
using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelayGeneral.Interfaces;
using System;
using System.IO;

namespace Jalmenex.Visualization
{
    /// <summary>
    /// Графический визуальный объект.
    /// </summary>
    internal sealed class GraphicVisualObject: IVisualObject
    {
        #region Private Fields

        private readonly IVisualizationModule _visualizationModule;
        private readonly IContainersVer2BuilderFacade _buildingFacade;

        #endregion //Private Fields

        #region Public Constructors

        /// <summary>
        /// Создает экземпляр класса GraphicVisualObject.
        /// </summary>
        public GraphicVisualObject(IVisualizationModule visualizationModule,
            IContainersVer2BuilderFacade buildingFacade)
        {
            _visualizationModule = visualizationModule ?? throw new ArgumentNullException("visualizationModule");
            _buildingFacade = buildingFacade ?? throw new ArgumentNullException("buildingFacade");
        }

        #endregion //Public Constructors
        #region Public Methods

        /// <summary>
        /// Создает графический визуальный объект.
        /// </summary>
        public int BuildToMemory(Stream stream, int address)
        {
            // The stream is not written here; the module receives the builder facade stored at
            // construction and produces its output through that.
            _visualizationModule.Build(_buildingFacade);
            // The address is returned as given, so a call with address 100 yields 100 and no
            // memory is counted for this object.
            return address;
        }

        #endregion //Public Methods
    }
}

/*
 * Routes project-building and parameter events to the resource writer, the device communication
 * service or the log. Handle picks the private When overload that matches the event's runtime
 * type; events with no matching overload are dropped. Build-completion events look up the
 * compiler, the external resources folder and the resource serializer for the platform currently
 * selected, then pass them with the project data to the resource writer. Parameter events build a
 * JalmenexParameter and hand it to CommunicationWithCommands. A build failure is logged and marks
 * the progress panel as failed.
 */
using System.Linq;
using CommandProcessor;
using ReplicationAddOn.Application;
using ProgramRelayFbd.Messages.Events.ProjectBuilding;
using AdditionalResourceFile = ProgramRelayFbd.Messages.AdditionalResourceFile;
using AdditionalFile = Expressions.AdditionalFile;
using ProgramRelayFbd.Messages.Events;
using TransportLevel.Converters;
using TransportLevel;

namespace ReplicationAddOn.Infrastructure.Adapters
{
    sealed internal class LogicContextEventHandler : IEventHandler
    {
        private readonly IWriteResourcesService _writeResourcesService;
        private readonly IMessageStreamOut _messageStreamOut;
        private readonly IProgressPanelPresenter _progressPanelPresenter;
        private readonly ISelectOSPlatform _selectOSPlatform;
        private readonly IReplicationUtilityCompilerFactory _replicationUtilityCompilerFactory;
        private readonly IResourcesSerializerFactory _resourcesSerializerFactory;
        private readonly CommunicationWithCommands _communicationWithCommands;
        private readonly IWizardCatalogsService _wizardCatalogsService;

        public LogicContextEventHandler(IWriteResourcesService writeResourcesService,
            IMessageStreamOut messageStreamOut,
            IProgressPanelPresenter progressPanelPresenter,
            ISelectOSPlatform selectOSPlatform,
            IReplicationUtilityCompilerFactory replicationUtilityCompilerFactory,
            IResourcesSerializerFactory resourcesSerializerFactory,
            CommunicationWithCommands communicationWithCommands,
            IWizardCatalogsService wizardCatalogsService)
        {
            _writeResourcesService = writeResourcesService;
            _messageStreamOut = messageStreamOut;
            _communicationWithCommands = communicationWithCommands;
            _wizardCatalogsService = wizardCatalogsService;
            _progressPanelPresenter = progressPanelPresenter;
            _selectOSPlatform = selectOSPlatform;
            _replicationUtilityCompilerFactory = replicationUtilityCompilerFactory;
            _resourcesSerializerFactory = resourcesSerializerFactory;
        }

        public void Handle(Event @event)
        {
            try {
                // The dynamic cast resolves the overload at runtime against the event's actual
                // type. An event type with no When overload raises RuntimeBinderException, which
                // is swallowed; other exceptions propagate to the caller.
                When((dynamic)@event);
            } catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException) {
                // ignored
            }
        }

        private void When(BuildProcessCompletedEvent ev)
        {
            // Without project data this event does nothing, so no compile or resource write
            // starts.
            if (ev.ProjectData != null) 
            {
                // Compiler, resources path and serializer are all looked up by the selected
                // platform, so the written resources match the build target.
                var compiler = _replicationUtilityCompilerFactory.GetCompilerByOSPlatform(_selectOSPlatform.GetSelectedOSPlatform());
                var externalResourcesPath = _wizardCatalogsService.GetExternalResourcesPathByOSPlatform(_selectOSPlatform.GetSelectedOSPlatform());
                var resourcesSerializer = _resourcesSerializerFactory.GetSerializerByOSPlatform(_selectOSPlatform.GetSelectedOSPlatform());

                _writeResourcesService.WriteUserProgram(ev.ProjectData, externalResourcesPath, compiler, resourcesSerializer, _messageStreamOut);
            }
        }
        private void When(BuildProcessCompletedVer2Event ev)
        {
            var compiler = _replicationUtilityCompilerFactory.GetCompilerByOSPlatform(_selectOSPlatform.GetSelectedOSPlatform());
            var externalResourcesPath = _wizardCatalogsService.GetExternalResourcesPathByOSPlatform(_selectOSPlatform.GetSelectedOSPlatform());
            var resourcesSerializer = _resourcesSerializerFactory.GetSerializerByOSPlatform(_selectOSPlatform.GetSelectedOSPlatform());

            // Resource files are mapped lazily with Select, so ConvertTo runs only when the
            // resource writer enumerates them.
            _writeResourcesService.WriteUserProgramWithAdditionalFiles(ev.ProjectData,
                                                                        ev.ResourceFiles.Select(ConvertTo),
                                                                        externalResourcesPath,
                                                                        compiler,
                                                                        resourcesSerializer,
                                                                        _messageStreamOut);
        }

        private void When(JalmenexParameterIsReadyToWriteEvent ev) 
        {
            // The converter is picked from the event's TypeParameter; hash, converter and HasIndex
            // are fixed at construction, while Value and Index are copied from the event.
            var jalmenexParameter = new JalmenexParameter(ev.HashCode, Converters.GetValueConverterByType(ev.TypeParameter), ev.HasIndex)
            {
                Value = ev.Value,
                Index = ev.Index
            };
            
            // WritingChecking chooses between a checked and an unchecked write; both receive the
            // event's failure message.
            if (ev.WritingChecking)
            {
                _communicationWithCommands.WriteParameter(jalmenexParameter, ev.FailureMessage);
            }
            else
            {
                _communicationWithCommands.WriteParameterWithoutChecking(jalmenexParameter, ev.FailureMessage);
            }
        }

        private void When(JalmenexParameterIsReadyToCheckValueEvent ev) 
        {
            // Value is set to an empty string; the values to compare against travel separately as
            // ComparisonValues.
            var jalmenexParameter = new JalmenexParameter(ev.HashCode, Converters.GetValueConverterByType(ev.TypeParameter), ev.HasIndex)
            {
                Value = string.Empty,
                Index = ev.Index
            };

            _communicationWithCommands.CheckParameterValue(jalmenexParameter, ev.ComparisonValues, ev.FailureMessage);
        }

        private void When(BuildProcessFailedEvent ev)
        {
            // The ': error ' prefix makes the message stream file the text as an error.
            _messageStreamOut.WriteMessage(": error " + ev.ErrorMessage);
            
            _progressPanelPresenter.SetFailedStatus();
        }
        

        /// <summary>
        /// Copies address, data and name from the message-layer resource file into the
        /// Expressions-layer AdditionalFile.
        /// </summary>
        private static AdditionalFile ConvertTo(AdditionalResourceFile modbusFile)
        {
            return new AdditionalFile(modbusFile.Address, modbusFile.Data, modbusFile.Name);
        }
    }
}

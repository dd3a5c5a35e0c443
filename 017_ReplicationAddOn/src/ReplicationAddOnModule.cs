using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Drawing;
using CommandProcessor;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.General.Interfaces;
using ReplicationAddOn.Application;
using ReplicationAddOn.Domain;
using ReplicationAddOn.Infrastructure.Adapters;
using ReplicationAddOn.Infrastructure.Details;

namespace ReplicationAddOn
{
    /// <summary>
    /// The add-on as the host composes it (MEF): its command opens the replication dialog. The host is the
    /// IDataCompilationHost and IDeviceDescriptor of the project; its logic context takes BuildProjectCommand and
    /// publishes the build's events on the event aggregator, where the dialog's handler listens while it is open.
    /// </summary>
    [Export(typeof(IAddOnModule))]
    public sealed class ReplicationAddOnModule : IAddOnModule
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly ICommandProcessor _logicCommandProcessor;

        [ImportingConstructor]
        public ReplicationAddOnModule(IEventAggregator eventAggregator, [Import(AllowDefault = true)] ICommandProcessor logicCommandProcessor)
        {
            _eventAggregator = eventAggregator;
            _logicCommandProcessor = logicCommandProcessor;
        }

        public ICommandDescription GetCommand(IAddOnHost host) => new ReplicationCommand(() => ShowMainView((IDataCompilationHost)host));

        private void ShowMainView(IDataCompilationHost host)
        {
            var viewModel = Compose(host, out var handler);
            using (var view = new MainView(viewModel))
            using (_eventAggregator.RegisterHandler(handler))
                view.ShowDialog();
        }

        /// <summary>
        /// The composition root of the dialog's classes.
        /// </summary>
        internal MainViewModel Compose(IDataCompilationHost host, out IEventHandler handler)
        {
            var resourceData = new ResourceData(host, ((IDeviceDescriptor)host).GetDeviceDescription());
            var communication = new CommunicationWithCommands();
            var writeResourcesService = new WriteResourcesService(communication, resourceData, _logicCommandProcessor);
            var viewModel = new MainViewModel(writeResourcesService, resourceData);
            var wizardCatalogsService = new WizardCatalogsService(viewModel);
            var compilerFactory = new ReplicationUtilityCompilerFactory(new CompilationCompletedEventHandler(viewModel), wizardCatalogsService);
            handler = new LogicContextEventHandler(writeResourcesService, viewModel, viewModel, viewModel, compilerFactory,
                new ResourcesSerializerFactory(), communication, wizardCatalogsService);
            return viewModel;
        }

        /// <summary>
        /// The host's command: titled as the dialog it opens.
        /// </summary>
        private sealed class ReplicationCommand(Action execute) : ICommandDescription, ITreeNodeCommand
        {
            public string Text { get; } = new ComponentResourceManager(typeof(MainView)).GetString("$this.Text");
            public string Description => Text;
            public Image Image => null;
            public ITreeNodeCommand Command => this;
            public Func<bool> CanExecuteFunc => null;
            public void Execute(Func<IEnumerable<ITreeNodeDescription>> getTargets) => execute();
        }
    }
}

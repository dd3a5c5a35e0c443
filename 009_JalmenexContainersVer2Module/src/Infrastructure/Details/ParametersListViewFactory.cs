/*
 * Creates the list view for one parameter catalog node. It builds a presenter from the catalog
 * model and subscribes to start-register change events for that presenter's parameters. The
 * subscription's lifetime is tied to the view's Disposed event.
 */
using System.Windows.Forms;
using Jalmenex.ContainersVer2Module.Infrastructure.Adapters;
using Jalmenex.ContainersVer2Module.ApplicationLayer;
using Jalmenex.ContainersVer2Module.DomainLayer.Entities;
using Jalmenex.ContainersVer2Module.Entities;
using Jalmenex.ContainersVer2Module.PresentationLayer;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;

namespace Jalmenex.ContainersVer2Module.Infrastructure.Details;

/// <summary>
///   Фабрика, предназначенная для создания <see cref="ParameterListView" />
/// </summary>
public sealed class ParametersListViewFactory : INodeContainerFactory
{
    private readonly ILogicContextAdapter _programRelayContextAdapter;

    private readonly string _containerName;

    private readonly IContainerParameterUpdater _parameterValueUpdater;

    internal ParametersListViewFactory(string containerName, ILogicContextAdapter programRelayContextAdapter,
        IContainerParameterUpdater validator)
    {
        _programRelayContextAdapter = programRelayContextAdapter;
        _containerName = containerName;
        _parameterValueUpdater = validator;
    }

    public INodeContainer CreateNodeContainer(IModelInfo model, IModuleHost host)
    {
        if (model is not ParametersCatalogModel parametersCatalogModel)
        {
            throw new InvalidOperationException();
        }

        var presenter = new ParameterListPresenter(parametersCatalogModel, _containerName,
            _programRelayContextAdapter, _parameterValueUpdater);

        // The ids are captured once, when the view is created. Example: ids {3, 7} and an event
        // carrying {7, 12} intersect on 7, so UpdateParameters runs, while an event with only {12}
        // is ignored.
        List<int> parameterIds = presenter.ParameterViewModels.Select(item => item.ParameterUId).ToList();
        var registrationRemover =
            General.DomainEvents.RegisterHandler<StartModbusRegisterChangedEvent>(ev =>
            {
                if (parameterIds.Intersect(ev.ParameterUniqueIdentificators).Any())
                {
                    presenter.UpdateParameters();
                }
            });

        var parameterListView = new ParameterListView(presenter);
        // Removing the handler on dispose keeps the global event registration from holding on to a
        // presenter whose view is gone and from updating it.
        parameterListView.Disposed += (_, _) => registrationRemover.Dispose();
        
        return parameterListView;
    }
}

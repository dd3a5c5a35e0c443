/*
 * Creates a LabelButtonEditingPresenter for a bound grid item, passing the stored logic context
 * adapter as the variable selector.
 */
using Jalmenex.ContainersVer2Module.Infrastructure.Adapters;
using Jalmenex.ExternalInterfaces;


namespace Jalmenex.ContainersVer2Module.ApplicationLayer;

public sealed class LabelButtonEditingPresenterFactory : ILabelButtonEditingPresenterFactory
{
	private readonly ILogicContextAdapter _programRelayContextAdapter;

	public LabelButtonEditingPresenterFactory(ILogicContextAdapter programRelayContextAdapter)
	{
		_programRelayContextAdapter = programRelayContextAdapter;
	}

	public ILabelButtonEditingPresenter Create(object dataBoundItem)
	{
		// Both arguments use 'as', so a non-ParameterViewModel item or an adapter without
		// ISelectVariable reaches the presenter as null.
		return new LabelButtonEditingPresenter(dataBoundItem as ParameterViewModel, _programRelayContextAdapter as ISelectVariable);
	}
}

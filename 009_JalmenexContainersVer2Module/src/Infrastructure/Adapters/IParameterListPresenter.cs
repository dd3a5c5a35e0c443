/*
 * Gives a parameter grid its view models, list view model and model info, and builds the grid
 * columns through a column factory that the caller passes in.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows.Forms;
using Jalmenex.ExternalInterfaces;

namespace Jalmenex.ContainersVer2Module.Infrastructure.Adapters
{
    public interface IParameterListPresenter
    {
        SourceList<ParameterViewModel> ParameterViewModels { get; }

        ParameterListViewModel ParameterListViewModel { get; }

        IModelInfo GetModelInfo();

        IEnumerable<DataGridViewColumn> GetColumns(IDataGridViewColumnFactory columnFactory);
    }
}

/*
 * User control that shows a presenter's views and forwards data, serialization and toolbar calls
 * to that presenter. The internal constructor puts the presenter in a BindingSource and binds
 * Content and PropertyControl to its VisualizationItemView and PropertyView, so values from the
 * presenter replace the controls hosted in panel1 and panel3. Disposing this control disposes the
 * hosted content controls, the property control and, if it is disposable, the presenter. ResetData
 * and Deserialize both refill the toolbar commands from the presenter afterwards.
 */
using Jalmenex.General;
using MVP;
using Jalmenex.Compiling;
using Jalmenex.General.Interfaces;
using Jalmenex.Visualization.ApplicationLayer;
using Jalmenex.Visualization.Domain;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Jalmenex.Visualization;

public partial class ScreensManagerView : UserControl, IScreensManagerView
{
	private readonly IScreensManagerPresenter _presenter;

	public ScreensManagerView() => InitializeComponent();

	internal ScreensManagerView(IScreensManagerPresenter presenter)
        : this()
	{
		_presenter = presenter;

		// The container owns the binding source, so the designer Dispose override disposes it with
		// this control.
		components = new System.ComponentModel.Container();
		var bindingSource = new BindingSource(components);

		bindingSource.Add(_presenter);

		DataBindings.Add(
			BaseViewModel.GetPropertyName(() => this.Content),
			bindingSource,
			BaseViewModel.GetPropertyName(() => _presenter.VisualizationItemView),
			false,
			DataSourceUpdateMode.OnPropertyChanged);

		DataBindings.Add(
			BaseViewModel.GetPropertyName(() => this.PropertyControl),
			bindingSource,
			BaseViewModel.GetPropertyName(() => _presenter.PropertyView),
			false,
			DataSourceUpdateMode.OnPropertyChanged);

		// The hosted controls are disposed here because the panel setters only clear them from the
		// panels.
		Disposed += (_, _) =>
		{
            foreach (var control in this.Content)
            {
                control.Dispose();
            }

            this.PropertyControl?.Dispose();
            (presenter as IDisposable)?.Dispose();
        };
	}

	public Control PropertyControl
    {
		// Yields null when panel3 holds no control.
		get => this.panel3.Controls.Cast<Control>().ElementAtOrDefault(0);
        set
		{
			var controls = this.panel3.Controls;
			// Assigning the control already hosted returns early instead of clearing and re-adding
			// it.
			if (controls.Contains(value))
			{
				return;
			}

			controls.Clear();

			if (value is not null)
			{
				value.Dock = DockStyle.Fill;

				// Only a PropertyGrid turns the border off; later non-grid values leave it off.
				if(value is PropertyGrid)
                {
					panel3.BorderStyle = BorderStyle.None;
                }

				controls.Add(value);
			}
		}
	}

    public List<Control> Content
    {
		// The getter builds a new list, so changing it does not change panel1.
		get => this.panel1.Controls.Cast<Control>().ToList();
        set
		{
			var controls = this.panel1.Controls;
			controls.Clear();
			controls.AddRange(value.ToArray());
		}
	}

    internal Nevron.UI.WinForm.Controls.NToolbar Toolbar => this.nToolbar1;

    public void ShowDefaultPage()
    {
		_presenter.ShowDefaultPage();
    }

    public IEnumerable<ITreeNodeDescription> GetTreeNodeDescriptions()
    {
		return _presenter.GetTreeNodeDescriptions();
    }

    public void ResetData()
    {
		_presenter.ResetData();

		// Toolbar commands are refilled from the presenter after its data is reset.
		_presenter.FillInToolbar(this.nToolbar1.Commands);
    }

    public IEnumerable<byte> Serialize(ISerializeCommandProcessor commandProcessor)
    {
		return _presenter.Serialize(commandProcessor);
    }

    public void Deserialize(IEnumerable<byte> data, IDeserializeCommandProcessor commandProcessor)
    {
		_presenter.Deserialize(data, commandProcessor);
		_presenter.FillInToolbar(this.nToolbar1.Commands);
    }

    public IVisualObject AnaliseVisualization(IBuilderFacade buildingFacade) => _presenter.AnaliseVisualization(buildingFacade);

    public int GetAllocatedSize(ICollection<byte> visualizationData, ICollection<byte> constantData) 
        => _presenter.GetAllocatedSize(visualizationData, constantData);
}

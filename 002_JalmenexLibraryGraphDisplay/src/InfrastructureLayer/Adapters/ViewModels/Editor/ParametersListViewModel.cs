/*
 * This file is the view model for a table control that shows a list of parameters in two or three
 * columns. It turns the model's property elements into values the view can bind to. The
 * constructor reads the property elements and seeds or repairs the parameter collection. It then
 * builds one view model per parameter and subscribes to value events, and OnDeactivated removes
 * those same subscriptions. Column widths live in two places: local fields used for display, and
 * the model's width properties. Every write this class makes to the width properties sits between
 * UnsubscribeFromColumnWidthChanges and SubscribeOnColumnWidthChanges, because
 * OnColumnWidthChanging cancels each change it receives.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.LibraryGraphDisplay.Elements.Interfaces;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.Classes;
using PropertyValueEventArgs = Jalmenex.LibraryGraphDisplay.ControlsProperties.PropertyValueEventArgs;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Events.EventArgs;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Factories;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Interfaces;
using Jalmenex.LibraryGraphDisplay.Messages;
using Jalmenex.LibraryGraphDisplay.Models;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor
{
	sealed class ParametersListViewModel :
		VisualControlViewModel,
		ITableControl
	{
		/// <summary>
		/// These are display copies of the column widths. They can differ from the model properties
		/// while a separator is being dragged (ChangeDisplayingColumnWidth), until
		/// CommitColumnsWidthChanges writes them back.
		/// </summary>
		private double _column1Width;
		private double _column2Width;
		private double _column3Width;

		private readonly ChangeAlphaChannelService _alphaChannelService;
		private readonly CalculateHeightForControlWithTextService _calculateMinHeightService;
		private readonly ResizeColumnWidthService _resizeColumnWidthService;
		private readonly ParameterViewModelFactory _parameterViewModelFactory;
		private readonly IParametersListEditor _parametersEditor;
		private readonly IValidatePropertyService<ParameterCollection> _validateParametersService;

		private readonly BasePropertyElement _fontSize;
		private readonly BasePropertyElement _foreground;
		private readonly BasePropertyElement _backgroundColor;
		private readonly BasePropertyElement _backgroundVisibility;
		private readonly BasePropertyElement _isDefaultFocusedProperty;
		private readonly BasePropertyElement _column1WidthProperty;
		private readonly BasePropertyElement _column2WidthProperty;
		private readonly BasePropertyElement _column3WidthProperty;
		private readonly BasePropertyElement _column3VisibilityProperty;
		private readonly BasePropertyElement _focusColor;
		private readonly BasePropertyElement _editedCellBorderThicknessProperty;
		private readonly BasePropertyElement _editedCellBorderColorProperty;
		private readonly BasePropertyElement _widthProperty;
		private readonly PropertyParametersCollection _parametersCollectionProperty;

		public ParametersListViewModel(
			VisualControlModel model,
			IReadOnlyThemeManager themeManager,
			ChangeAlphaChannelService alphaChannelService,
			IParametersListEditor parametersEditor,
			CalculateHeightForControlWithTextService calculateMinHeightService,
			ResizeColumnWidthService resizeColumnWidthService,
			ParameterViewModelFactory parameterViewModelFactory,
			IValidatePropertyService<ParameterCollection> validateParametersService)
			: base(model, themeManager)
		{
			_alphaChannelService = alphaChannelService ?? throw new ArgumentNullException(nameof(alphaChannelService));
			_parametersEditor = parametersEditor ?? throw new ArgumentNullException(nameof(parametersEditor));
			_calculateMinHeightService = calculateMinHeightService ?? throw new ArgumentNullException(nameof(calculateMinHeightService));
			_resizeColumnWidthService = resizeColumnWidthService ?? throw new ArgumentNullException(nameof(resizeColumnWidthService));
			_parameterViewModelFactory = parameterViewModelFactory ?? throw new ArgumentNullException(nameof(parameterViewModelFactory));
			_validateParametersService = validateParametersService ?? throw new ArgumentNullException(nameof(validateParametersService));

			_fontSize = model.GetProperty("FontSize");
			_foreground = model.GetProperty("Foreground");
			_backgroundColor = model.GetProperty("BackgroundColor");
			_backgroundVisibility = model.GetProperty("IsBackgroundVisible");
			_isDefaultFocusedProperty = model.GetProperty("IsDefaultFocused");
			_column1WidthProperty = model.GetProperty("Column1Width");
			_column2WidthProperty = model.GetProperty("Column2Width");
			_column3WidthProperty = model.GetProperty("Column3Width");
			_column3VisibilityProperty = model.GetProperty("Column3Visibility");
			_focusColor = model.GetProperty("FocusColor");
			_editedCellBorderThicknessProperty = model.GetProperty("EditedCellBorderThickness");
			_editedCellBorderColorProperty = model.GetProperty("EditedCellBorderColor");
			_widthProperty = model.GetProperty("Width");
			// The control width validator gets the fixed minimum of 30 from MinWidth.
			_widthProperty.SetValidator(new TableWidthValidator(null)
			{
				MinWidth = MinWidth
			});
			_parametersCollectionProperty = model.GetProperty<PropertyParametersCollection>("ParametersList");

			// Convert.ToInt32 rounds the stored values, so the display fields start as whole
			// numbers.
			_column1Width = Convert.ToInt32(_column1WidthProperty.Value);
			_column2Width = Convert.ToInt32(_column2WidthProperty.Value);
			_column3Width = Convert.ToInt32(_column3WidthProperty.Value);

			// This must run before Parameters is built. First() below throws on an empty sequence,
			// so the code depends on this call leaving at least one parameter in the collection.
			InitializeParameters();
			Parameters = new ObservableCollection<BaseParameterViewModel>(_parametersCollectionProperty.ParametersCollection.Parameters
				.Select(item => _parameterViewModelFactory.CreateParameterViewModel(item, Model)));
			SelectedParameter = Parameters.First();

			_widthProperty.ValueChanged += OnWidthChanged;
			_isDefaultFocusedProperty.ValueChanging += OnIsDefaultFocusedChanging;
			_backgroundVisibility.ValueChanged += OnBackgroundVisibilityChanged;
			_backgroundColor.ValueChanged += OnBackgroundColorChanged;
			_parametersCollectionProperty.ValueChanging += OnParametersCollectionChanging;
			_parametersCollectionProperty.ValueChanged += OnParametersCollectionChanged;
			_column3VisibilityProperty.ValueChanged += OnColumn3VisibilityChanged;
			_column1WidthProperty.ValueChanged += OnColumn1WidthChanged;
			_column2WidthProperty.ValueChanged += OnColumn2WidthChanged;
			_column3WidthProperty.ValueChanged += OnColumn3WidthChanged;
			// The ValueChanging hooks for width are attached separately so they can be detached
			// around internal writes to the width properties.
			SubscribeOnColumnWidthChanges();

			// This call applies the current background visibility to the color's alpha channel at
			// startup. The handler does not read the event args it is given.
			OnBackgroundVisibilityChanged(this, new PropertyValueEventArgs(false, true, false));
			DoubleClickCommand = new RelayCommand(OpenParametersEditor);
			ChangeColumn3WidthPropertyVisibility();
			// This must follow the property lookups. It throws if any column width property lacks
			// a TableColumnWidthValidator.
			InitializeValidators(_column1WidthProperty, _column2WidthProperty, _column3WidthProperty);
		}

		/// <summary>
		/// This runs before any event subscription, so assigning Value here reaches neither
		/// OnParametersCollectionChanging nor OnParametersCollectionChanged. An empty collection is
		/// replaced by one default parameter named Resources.Parameter plus "1". A non-empty
		/// collection is checked, and is swapped for the corrected collection only when the check
		/// fails.
		/// </summary>
		private void InitializeParameters()
		{
			var parameters = _parametersCollectionProperty.ParametersCollection.Parameters.ToList();
			if (!parameters.Any())
			{
				var newParameter = new Parameter(Resources.Parameter + "1", string.Empty, null, null,
					EmptyVariable.Instance, EmptyVariable.Instance, ParameterDisplayFormat.None, new StringGroup());
				_parametersCollectionProperty.Value = new ParameterCollection(newParameter);
				parameters.Add(newParameter);
				return;
			}

			if (!_validateParametersService.ValidateAtControlCreation(_parametersCollectionProperty.ParametersCollection, Model.Id, out var correctParameters))
			{
				_parametersCollectionProperty.Value = correctParameters;
			}
		}

		/// <summary>
		/// Each validator gets the minimum column width and a callback instead of a fixed count.
		/// This way validation always uses the current third-column visibility.
		/// </summary>
		private void InitializeValidators(params BasePropertyElement[] columnWidthProperties)
		{
			foreach (var property in columnWidthProperties)
			{
				if (property.Validator is not TableColumnWidthValidator validator)
				{
					throw new InvalidOperationException();
				}

				validator.MinColumnWidth = MinColumnWidth;
				validator.GetColumnCount = GetColumnCount;
			}
		}

		private int GetColumnCount()
		{
			if (!IsThirdColumnVisible)
			{
				return 2;
			}
			return 3;
		}

		public ObservableCollection<BaseParameterViewModel> Parameters { get; }
		public BaseParameterViewModel? SelectedParameter { get; set; }
		public Color ScrollViewerColor => Color.FromRgb(204, 204, 204);
		public Color BackgroundColor => ColorsConverter.ToMediaColor((long)_backgroundColor.Value);
		public Color ForegroundColor => ColorsConverter.ToMediaColor((long)_foreground.Value);
		public Color FocusColor => ColorsConverter.ToMediaColor((long)_focusColor.Value);
		public int FontSize => Convert.ToInt32(_fontSize.Value);
		public Color EditedCellBorderColor => ColorsConverter.ToMediaColor((long)_editedCellBorderColorProperty.Value);
		public int EditedCellBorderThickness => Convert.ToInt32(_editedCellBorderThicknessProperty.Value);
		public Thickness CentralCellPadding => new Thickness(2);
		/// <summary>
		/// The outer cell on each side adds BorderThickness to its padding, so text in the first
		/// and last columns clears the control border. LeftCellPadding mirrors this on the left.
		/// </summary>
		public Thickness RightCellPadding => new Thickness(2, 2, 2 + BorderThickness, 2);
		public Thickness LeftCellPadding => new Thickness(2 + BorderThickness, 2, 2, 2);
		public Thickness TablePadding => new Thickness(0, BorderThickness, 0, BorderThickness);
		public Thickness ScrollViewerMargin => new Thickness(0, 0, BorderThickness, 0);
		public double RowHeight => _calculateMinHeightService.CalculateHeight(FontSize, Convert.ToInt32(_editedCellBorderThicknessProperty.Value),
			CentralCellPadding) + 4; //2 - top padding, 2 - bottom padding

		/// <summary>
		/// The setters change only the display field and raise PropertyChanged. They never write
		/// the model property.
		/// </summary>
		public double FirstColumnWidth
		{
			get => _column1Width;
			set
			{
				_column1Width = value;
				OnPropertyChanged(nameof(FirstColumnWidth));
			}
		}

		public double SecondColumnWidth
		{
			get => _column2Width;
			set
			{
				_column2Width = value;
				OnPropertyChanged(nameof(SecondColumnWidth));
			}
		}

		public double ThirdColumnWidth
		{
			get => _column3Width;
			set
			{
				_column3Width = value;
				OnPropertyChanged(nameof(ThirdColumnWidth));
			}
		}

		public bool IsThirdColumnVisible => (bool)_column3VisibilityProperty.Value;

		/// <summary>
		/// Other receivers can veto a change of the default-focused flag by setting Cancel on the
		/// message. In that case the property change is cancelled.
		/// </summary>
		private void OnIsDefaultFocusedChanging(object? sender, ValueChangingEventArgs e)
		{
			var message = new DefaultFocusedChangingMessage(Model.Id, e.NewValue);
			Messenger.Send(message);
			if (message.Cancel)
			{
				e.Canceled = true;
			}
		}

		/// <summary>
		/// The color is kept but its alpha is set to maximum when the background is visible and to
		/// minimum when hidden. Toggling visibility therefore restores the same color.
		/// </summary>
		private void OnBackgroundVisibilityChanged(object? sender, PropertyValueEventArgs e)
		{
			var oldColor = (long)_backgroundColor.Value;
			_backgroundColor.Value = (bool)_backgroundVisibility.Value
				? _alphaChannelService.ChangeAlphaChannelToMax(oldColor)
				: _alphaChannelService.ChangeAlphaChannelToMin(oldColor);
			OnPropertyChanged("BackgroundColor");
		}

		/// <summary>
		/// This keeps the rule that a hidden background stores a color with empty alpha. A color
		/// picked while hidden is made transparent. The IsAlphaChannelNotEmpty check skips the
		/// write when the alpha is already empty.
		/// </summary>
		private void OnBackgroundColorChanged(object? sender, PropertyValueEventArgs e)
		{
			var oldColor = (long)_backgroundColor.Value;
			if (!(bool)_backgroundVisibility.Value
				&& _alphaChannelService.IsAlphaChannelNotEmpty(oldColor))
			{
				_backgroundColor.Value = _alphaChannelService.ChangeAlphaChannelToMin(oldColor);
			}
			OnPropertyChanged(nameof(BackgroundColor));
		}

		/// <summary>
		/// This runs on double click through DoubleClickCommand.
		/// </summary>
		private void OpenParametersEditor()
		{
			var newCollection = _parametersEditor.Edit(_parametersCollectionProperty.ParametersCollection, IsThirdColumnVisible);
			_parametersCollectionProperty.SetValue(newCollection, true, true);
		}

		/// <summary>
		/// The proposed collection is validated. If it fails, the proposed change is cancelled and
		/// the corrected collection is written in its place.
		/// </summary>
		private void OnParametersCollectionChanging(object? sender, ValueChangingEventArgs e)
		{
			var newParametersCollection = (ParameterCollection)e.NewValue;
			if (!_validateParametersService.ValidateAtPropertyChanging(newParametersCollection, out var correctParameters))
			{
				e.Canceled = true;
				_parametersCollectionProperty.SetValue(correctParameters, true);
			}
		}

		/// <summary>
		/// Old view models get CleanUp before the list is cleared, and then the list is rebuilt
		/// from the current collection. SelectedParameter is an auto-property, so the change is
		/// announced explicitly. An empty collection leaves no selection.
		/// </summary>
		private void OnParametersCollectionChanged(object? sender, PropertyValueEventArgs e)
		{
			foreach (var parameterModel in Parameters)
			{
				parameterModel.CleanUp();
			}

			Parameters.Clear();
			_parametersCollectionProperty.ParametersCollection.Parameters.ForEach(item =>
				Parameters.Add(_parameterViewModelFactory.CreateParameterViewModel(item, Model)));
			SelectedParameter = Parameters.Count > 0 ? Parameters.First() : null;
			OnPropertyChanged(nameof(SelectedParameter));
			var parametersChangedMessage = new ParameterCollectionChangedMessage();
			Messenger.Send(parametersChangedMessage);
		}

		/// <summary>
		/// Widths are redistributed over the control Width while handlers are detached, so
		/// OnColumnWidthChanging does not cancel these writes. Example when showing the third
		/// column, with Width 300, first 100 and second 200: the third becomes 100, the first
		/// (200*100/300)=66 and the second 300-100-66=134. Example when hiding, with Width 300,
		/// first 66 and second 134: the first becomes 300*66/200=99 and the second 201.
		/// </summary>
		private void OnColumn3VisibilityChanged(object? sender, PropertyValueEventArgs e)
		{
			UnsubscribeFromColumnWidthChanges();
			int column1NewWidth;
			int column2NewWidth;
			int column3NewWidth;
			if (IsThirdColumnVisible)
			{
				column3NewWidth = (int)(Width / 3);
				column1NewWidth = (int)((Width - column3NewWidth) * FirstColumnWidth / (FirstColumnWidth + SecondColumnWidth));
				column2NewWidth = (int)(Width - column3NewWidth - column1NewWidth);
			}
			else
			{
				column1NewWidth = (int)(Width * FirstColumnWidth / (FirstColumnWidth + SecondColumnWidth));
				column2NewWidth = (int)(Width - column1NewWidth);
				column3NewWidth = 0;
			}

			_column1WidthProperty.SetValue(column1NewWidth, true);
			_column2WidthProperty.SetValue(column2NewWidth, true);
			_column3WidthProperty.SetValue(column3NewWidth, true);

			ChangeColumn3WidthPropertyVisibility();
			SubscribeOnColumnWidthChanges();
			ColumnsCountChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// This shows or collapses the third width property in the model, then sends a message
		/// carrying the model id.
		/// </summary>
		private void ChangeColumn3WidthPropertyVisibility()
		{
			if (IsThirdColumnVisible)
			{
				Model.ShowProperty(_column3WidthProperty);
			}
			else
			{
				Model.CollapseProperty(_column3WidthProperty);
			}
			Messenger.Send(new PropertyVisibilityChangedMessage(Model.Id));
		}

		/// <summary>
		/// The model value is copied into the display field, and listeners are told the columns
		/// changed.
		/// </summary>
		private void OnColumn1WidthChanged(object? sender, PropertyValueEventArgs e)
		{
			FirstColumnWidth = Convert.ToInt32(_column1WidthProperty.Value);
			ColumnWidthChanged?.Invoke(this, EventArgs.Empty);
		}

		private void OnColumn2WidthChanged(object? sender, PropertyValueEventArgs e)
		{
			SecondColumnWidth = Convert.ToInt32(_column2WidthProperty.Value);
			ColumnWidthChanged?.Invoke(this, EventArgs.Empty);
		}

		private void OnColumn3WidthChanged(object? sender, PropertyValueEventArgs e)
		{
			ThirdColumnWidth = Convert.ToInt32(_column3WidthProperty.Value);
			ColumnWidthChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// This intercepts a change to one column width. It always cancels that single change and
		/// applies instead the widths the resize service computes for every visible column. All of
		/// them are reported as one MultiplePropertiesChangedMessage.
		/// </summary>
		private void OnColumnWidthChanging(object? sender, ValueChangingEventArgs e)
		{
			e.Canceled = true;
			var newValue = Convert.ToInt32(e.NewValue);

			// The column is found by reference identity. Any sender other than the first two width
			// properties is treated as column 3.
			int GetColumnIndex()
			{
				if (sender == _column1WidthProperty)
				{
					return 0;
				}
				return sender == _column2WidthProperty
					? 1
					: 2;
			}

			bool IsValueNotChanged()
			{
				return Convert.ToInt32((sender as BasePropertyElement)?.Value) == newValue;
			}

			// If the value is the same, the change is already cancelled and nothing else happens.
			if (IsValueNotChanged())
			{
				return;
			}

			var properties = new List<BasePropertyElement> { _column1WidthProperty, _column2WidthProperty };
			var oldValues = new List<object?> { _column1WidthProperty.Value, _column2WidthProperty.Value };
			// The third column takes part only when visible, so the service gets, and returns, two
			// or three widths. The indexing below depends on that.
			if (IsThirdColumnVisible)
			{
				properties.Add(_column3WidthProperty);
				oldValues.Add(_column3WidthProperty.Value);
			}

			var oldWidths = oldValues.Select(Convert.ToInt32);
			var newWidths = _resizeColumnWidthService.CalculateByOneColumnWidthChange(oldWidths, GetColumnIndex(), newValue, (int)MinColumnWidth).ToArray();

			// The handler detaches itself so that the SetValue calls below are not cancelled by
			// this same handler.
			UnsubscribeFromColumnWidthChanges();
			_column1WidthProperty.SetValue(newWidths[0], true);
			_column2WidthProperty.SetValue(newWidths[1], true);

			// The new values are read back from the properties after SetValue, so the message
			// records what the properties hold.
			var newValues = new List<object?> { _column1WidthProperty.Value, _column2WidthProperty.Value };
			if (IsThirdColumnVisible)
			{
				_column3WidthProperty.SetValue(newWidths[2], true);
				newValues.Add(_column3WidthProperty.Value);
			}

			Messenger.Send(new MultiplePropertiesChangedMessage(properties, oldValues, newValues));
			ColumnWidthChanged?.Invoke(this, EventArgs.Empty);
			SubscribeOnColumnWidthChanges();
		}

		/// <summary>
		/// The old width is passed so the columns can be rescaled from the old control width to the
		/// new one.
		/// </summary>
		private void OnWidthChanged(object? sender, PropertyValueEventArgs e)
		{
			ResizeColumnsWidth(Convert.ToDouble(e.OldValue));
		}

		private void SubscribeOnColumnWidthChanges()
		{
			_column1WidthProperty.ValueChanging += OnColumnWidthChanging;
			_column2WidthProperty.ValueChanging += OnColumnWidthChanging;
			_column3WidthProperty.ValueChanging += OnColumnWidthChanging;
		}

		private void UnsubscribeFromColumnWidthChanges()
		{
			_column1WidthProperty.ValueChanging -= OnColumnWidthChanging;
			_column2WidthProperty.ValueChanging -= OnColumnWidthChanging;
			_column3WidthProperty.ValueChanging -= OnColumnWidthChanging;
		}

		/// <summary>
		/// The width is captured before the base update. Columns are resized only when the width
		/// moved by more than 0.001, which ignores floating-point noise.
		/// </summary>
		public override void UpdateModelSizes()
		{
			var oldControlWidth = Convert.ToDouble(_widthProperty.Value);
			base.UpdateModelSizes();
			if (Math.Abs(Convert.ToDouble(_widthProperty.Value) - oldControlWidth) > 0.001)
			{
				ResizeColumnsWidth(oldControlWidth);
			}
		}

		/// <summary>
		/// Only visible columns are passed to the service. The results are written with handlers
		/// detached, so OnColumnWidthChanging does not cancel them.
		/// </summary>
		private void ResizeColumnsWidth(double oldControlWidth)
		{
			var columnWidths = new List<double>
			{
				Convert.ToDouble(_column1WidthProperty.Value), Convert.ToDouble(_column2WidthProperty.Value)
			};
			if (IsThirdColumnVisible)
			{
				columnWidths.Add(Convert.ToDouble(_column3WidthProperty.Value));
			}

			var newWidths = _resizeColumnWidthService.CalculateByControlWidthChange(columnWidths, oldControlWidth,
				Convert.ToDouble(_widthProperty.Value), MinColumnWidth).ToArray();

			UnsubscribeFromColumnWidthChanges();
			_column1WidthProperty.SetValue(newWidths[0], true);
			_column2WidthProperty.SetValue(newWidths[1], true);
			if (IsThirdColumnVisible)
			{
				_column3WidthProperty.SetValue(newWidths[2], true);
			}
			SubscribeOnColumnWidthChanges();
		}

		/// <summary>
		/// This undoes each subscription made in the constructor, including the ValueChanging hooks
		/// on the width properties.
		/// </summary>
		protected override void OnDeactivated()
		{
			_widthProperty.ValueChanged -= OnWidthChanged;
			_isDefaultFocusedProperty.ValueChanging -= OnIsDefaultFocusedChanging;
			_backgroundVisibility.ValueChanged -= OnBackgroundVisibilityChanged;
			_backgroundColor.ValueChanged -= OnBackgroundColorChanged;
			_parametersCollectionProperty.ValueChanging -= OnParametersCollectionChanging;
			_parametersCollectionProperty.ValueChanged -= OnParametersCollectionChanged;
			_column3VisibilityProperty.ValueChanged -= OnColumn3VisibilityChanged;
			_column1WidthProperty.ValueChanged -= OnColumn1WidthChanged;
			_column2WidthProperty.ValueChanged -= OnColumn2WidthChanged;
			_column3WidthProperty.ValueChanged -= OnColumn3WidthChanged;
			UnsubscribeFromColumnWidthChanges();
		}

		/// <summary>
		/// The minimum height is one row plus the top and bottom borders plus the vertical cell
		/// padding. For example, RowHeight 20 and BorderThickness 1 give 20+2+2+2=26.
		/// </summary>
		public override double MinHeight => RowHeight + 2 * BorderThickness + CentralCellPadding.Top + CentralCellPadding.Bottom;
		public override double MinWidth => 30;
		public double MinColumnWidth => 10;
		public event EventHandler<EventArgs>? ColumnsCountChanged;
		public event EventHandler<EventArgs>? ColumnWidthChanged;

		/// <summary>
		/// These are x offsets of the separators measured from the left edge. Widths 100 and 150
		/// give 100, and then 250 only when the third column is visible.
		/// </summary>
		public IEnumerable<double> GetColumnSeparators()
		{
			yield return FirstColumnWidth;
			if (IsThirdColumnVisible)
			{
				yield return FirstColumnWidth + SecondColumnWidth;
			}
		}

		public double GetColumnWidth(int columnIndex)
		{
			return columnIndex switch
			{
				0 => FirstColumnWidth,
				1 => SecondColumnWidth,
				2 => ThirdColumnWidth,
				_ => throw new InvalidOperationException()
			};
		}

		/// <summary>
		/// This changes only the display width, for use while dragging. The switch assigns inside
		/// each arm, and the discard holds the unused result.
		/// </summary>
		public void ChangeDisplayingColumnWidth(int columnIndex, double width)
		{
			var _ = columnIndex switch
			{
				0 => FirstColumnWidth = width,
				1 => SecondColumnWidth = width,
				2 => ThirdColumnWidth = width,
				_ => throw new InvalidOperationException()
			};
		}

		/// <summary>
		/// The two widths next to a separator are written to the model as integers. The left
		/// property gets the rounded left width, and the right gets the remainder of the truncated
		/// total. Example: left 100.6 and right 149.7 give a total of 250, so the left becomes 101
		/// and the right 149.
		/// </summary>
		public void CommitColumnsWidthChanges(int columnSeparatorIndex)
		{
			UnsubscribeFromColumnWidthChanges();
			BasePropertyElement[] properties;
			object?[] oldValues;
			object?[] newValues;
			void ChangePropertyValues(BasePropertyElement leftColumnWidthProperty, BasePropertyElement rightColumnWidthProperty,
				double leftColumnNewWidth, double rightColumnNewWidth)
			{
				properties = new[] { leftColumnWidthProperty, rightColumnWidthProperty };
				oldValues = new object?[] { leftColumnWidthProperty.Value, rightColumnWidthProperty.Value };
				var totalColumnWidth = (int)(leftColumnNewWidth + rightColumnNewWidth);
				var rightColumnNewIntWidth = (int)Math.Round(leftColumnNewWidth);
				var leftColumnNewIntWidth = totalColumnWidth - rightColumnNewIntWidth;

				leftColumnWidthProperty.SetValue(rightColumnNewIntWidth, true);
				rightColumnWidthProperty.SetValue(leftColumnNewIntWidth, true);
				newValues = new object?[] { leftColumnWidthProperty.Value, rightColumnWidthProperty.Value };
			}

			// Separator 0 lies between columns 1 and 2, and separator 1 between columns 2 and 3.
			// Any other index throws.
			if (columnSeparatorIndex == 0)
			{
				ChangePropertyValues(_column1WidthProperty, _column2WidthProperty,
					FirstColumnWidth, SecondColumnWidth);
			}
			else if (columnSeparatorIndex == 1)
			{
				ChangePropertyValues(_column2WidthProperty, _column3WidthProperty,
					SecondColumnWidth, ThirdColumnWidth);
			}
			else
			{
				throw new InvalidOperationException();
			}
			SubscribeOnColumnWidthChanges();

			// properties, oldValues and newValues are assigned inside the local function. Every
			// branch that does not throw calls it before this line.
			Messenger.Send(new MultiplePropertiesChangedMessage(properties, oldValues, newValues));
		}
	}
}

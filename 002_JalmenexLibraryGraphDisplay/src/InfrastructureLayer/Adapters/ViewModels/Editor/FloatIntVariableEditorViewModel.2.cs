/*
 * Runs the editor side of a control whose variable can be either an integer or a float. The
 * constructor looks up the Precision and VariableType properties, maps each of the two variable
 * types to its own text formatter, hooks the VariableType changing and changed events, and then
 * runs Initialize. A pending type change is first passed to the change-variable-type service,
 * which can reject it. Once a new value is in place, the handler swaps the formatter, calls the
 * presenter, and shows or collapses Precision. OnDeactivated removes both handlers and the
 * presenter's subscriptions.
 */
using System;
using System.Collections.Generic;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.ChangePropertiesServices;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Presenters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.TextFormatters;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Events.EventArgs;
using Jalmenex.LibraryGraphDisplay.Messages;
using EventArgs = System.EventArgs;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor
{
    /// <summary>
    ///     Predstavlja viewmodel za kontrolu koja prikazuje celobrojne i decimalne varijable.
    /// </summary>
    /// <remarks>
    ///     Ostvaruje interakciju između Razvojnog okruženja i <see cref="FloatIntVariableEditor"/> kontrole u slučaju kada korisnik
    ///     promeni telobrojni tip kontrole na decimalni ili obrnuto u Razvojnom okruženju.
    /// </remarks>
    public class FloatIntVariableEditorViewModel : VariableEditorViewModel
    {
        private readonly FloatIntVariableEditorPresenter _presenter;

        protected readonly BasePropertyElement PrecisionProperty;
        protected readonly BasePropertyElement VariableTypeProperty;
        
        /// <summary>
        /// Only Int and Float have entries, so the indexer in ChangePropertiesParameters throws
        /// KeyNotFoundException for any other VariableType value.
        /// </summary>
        private readonly Dictionary<VariableType, ITextFormatter?> _formatters;
        private readonly ChangeVariableTypeService _changeVariableTypeService;

        public FloatIntVariableEditorViewModel(VisualControlModel model, FloatIntVariableEditorPresenter presenter,
            IReadOnlyThemeManager themeManager, IVariableSelector variableSelector,
            ChangeAlphaChannelService changeAlphaChannelService, ITextFormatter textFormatter,
            ChangeVariableTypeService changeVariableTypeService,
            CalculateHeightForControlWithTextService calculateHeightForControlWithTextService,
            CalculatePaddingForControlService calculatePaddingForControlService)
            : base(model, themeManager, variableSelector, changeAlphaChannelService,
                calculateHeightForControlWithTextService, calculatePaddingForControlService, textFormatter)
        {
            _changeVariableTypeService = changeVariableTypeService;
            _presenter = presenter;
            _formatters = new Dictionary<VariableType, ITextFormatter?>
            {
                { VariableType.Int, new IntStringFormatter() },
                { VariableType.Float, new FloatStringFormatter() }
            };

            // The property is resolved by name once and kept, so every later show or collapse call
            // acts on the same element.
            PrecisionProperty = GetProperty("Precision");

            VariableTypeProperty = GetProperty("VariableType");
            // Both handlers stay attached for the view model's lifetime and are removed in
            // OnDeactivated.
            VariableTypeProperty.ValueChanged += OnVariableTypeChanged;
            VariableTypeProperty.ValueChanging += OnVariableTypeChanging;

            // Runs last, because it reads VariableTypeProperty and calls the presenter, and both
            // must already be assigned.
            Initialize();
        }

        private void OnVariableTypeChanging(object? sender, ValueChangingEventArgs e)
        {
            // The third argument is false. A false result from the service sets Canceled, which
            // rejects the new type before it is stored.
            e.Canceled = !_changeVariableTypeService.ChangeProperty(Model, (VariableType)e.NewValue, false);
        }

        private void OnVariableTypeChanged(object? sender, PropertyValueEventArgs e)
        {
            // Reads the stored value instead of the event args, so it uses the type that was
            // actually accepted.
            var variableType = (VariableType)VariableTypeProperty.Value;

            ChangePropertiesParameters(variableType);
            // Runs after the formatter and the presenter parameters have been switched to the new
            // type, and before Precision visibility is updated.
            _presenter.RestorePropertiesValuesToDefault(variableType);
            ChangePrecisionPropertyVisibility(variableType);
        }

        private void Initialize()
        {
            var variableType = (VariableType)VariableTypeProperty.Value;
            
            _presenter.ChangeNameIfItsDefault(variableType);
            
            // A Float control keeps the formatter it received in the base constructor and its
            // current Precision visibility. Only an Int control gets the Int formatter and a
            // collapsed Precision at startup.
            if (variableType == VariableType.Float)
                return;
            
            ChangePropertiesParameters(variableType);
            ChangePrecisionPropertyVisibility(variableType);
        }

        private void ChangePropertiesParameters(VariableType variableType)
        {
            TextFormatter = _formatters[variableType];
            _presenter.ChangePropertiesParameters(variableType);
        }

        private void ChangePrecisionPropertyVisibility(VariableType variableType)
        {
            // Every type other than Int shows Precision, so Float shows it.
            if (variableType == VariableType.Int)
            {
                Model.CollapseProperty(PrecisionProperty);
            }
            else
            {
                Model.ShowProperty(PrecisionProperty);
            }
            
            // Sent after every visibility change and tagged with the model id, so listeners can
            // refresh the property list of this one control.
            Messenger.Send(new PropertyVisibilityChangedMessage(Model.Id));
        }

        protected override void OnDeactivated()
        {
            VariableTypeProperty.ValueChanged -= OnVariableTypeChanged;
            VariableTypeProperty.ValueChanging -= OnVariableTypeChanging;
            // Detaches the presenter's own handlers after this class's handlers, then lets the
            // base class clean up.
            _presenter.Unsubscribe();
            
            base.OnDeactivated();
        }
    }
}

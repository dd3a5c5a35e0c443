/*
 * Attaches a focus behavior to its element each time SimulationDisplayType changes. The change
 * callback chooses FocusableBehavior for PushButtonDisplay or TouchScreenFocusableBehavior for
 * TouchScreenDisplay. It then binds the chosen behavior's IsFocused and CanBeSelected to
 * same-named properties of its data context and adds it to the element's behavior collection.
 */
using System.Windows;
using System.Windows.Data;
using Microsoft.Xaml.Behaviors;
using Jalmenex.LibraryGraphDisplay.Enums;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions.Behaviors
{
    public class BehaviorManager : Behavior<UIElement>
    {
        public static readonly DependencyProperty SimulationDisplayTypeProperty = DependencyProperty.Register("SimulationDisplayType", typeof(SimulationDisplayType?), typeof(BehaviorManager), new PropertyMetadata(null, OnSimulationDisplayTypeChanged));
        public SimulationDisplayType? SimulationDisplayType
        {
            get => (SimulationDisplayType?) GetValue(SimulationDisplayTypeProperty);
            set => SetValue(SimulationDisplayTypeProperty, value);
        }

        private static void OnSimulationDisplayTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var behaviorManager = d as BehaviorManager ?? throw new InvalidOperationException();
            var associatedObject = behaviorManager.AssociatedObject;
            var behaviors = Interaction.GetBehaviors(associatedObject);

            // A null new value matches neither arm, so setting the property back to null throws
            // NotSupportedException, as does any enum member other than the two listed.
            BaseFocusableBehavior focusableBehavior = (e.NewValue as SimulationDisplayType?) switch {
                Enums.SimulationDisplayType.PushButtonDisplay => new FocusableBehavior(),
                Enums.SimulationDisplayType.TouchScreenDisplay => new TouchScreenFocusableBehavior(),
                _ => throw new NotSupportedException(),
            };
            // Bindings are set before the behavior is added, so they already exist when adding
            // attaches it to the element.
            SetBindingsForFocusableBehavior(focusableBehavior);
            behaviors.Add(focusableBehavior);
        }

        private static void SetBindingsForFocusableBehavior(BaseFocusableBehavior focusableBehavior)
        {
            // Neither binding names a source, so each resolves its path against the data context
            // the behavior inherits.
            BindingOperations.SetBinding(focusableBehavior, BaseFocusableBehavior.IsFocusedProperty, new Binding
            {
                Path = new PropertyPath("IsFocused")
            });
            BindingOperations.SetBinding(focusableBehavior, BaseFocusableBehavior.CanBeSelectedProperty, new Binding
            {
                Path = new PropertyPath("CanBeSelected")
            });
        }
    }
}

/*
 * Applies a stored visualization style to the screens of a user group, or to a single control. For
 * each direct screen child of the group, the service restyles every control whose type has an
 * applied control style, then sets the screen background. Host event publishing is frozen for the
 * whole pass and is always resumed afterwards. Only the screens that actually changed are
 * collected. The host is then notified once, and one batch message per changed screen carries the
 * properties together with their old and new values.
 */
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;
using Jalmenex.LibraryGraphDisplay.Messages;
using Jalmenex.LibraryGraphDisplay.Tree.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.LibraryGraphDisplay.Editors;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Styles;

internal sealed class GroupStyleApplicationService : IGroupStyleApplicationService
{
    private readonly IHost _host;
    private readonly IStyleRepository _styleRepository;
    private readonly IMessenger _messenger;
    private readonly IReadOnlyList<IStylePropertyRule> _rules;

    public GroupStyleApplicationService(
        IHost host,
        IStyleRepository styleRepository,
        IMessenger messenger,
        IReadOnlyList<IStylePropertyRule> rules)
    {
        _host = host ?? throw new ArgumentNullException(nameof(host));
        _styleRepository = styleRepository ?? throw new ArgumentNullException(nameof(styleRepository));
        _messenger = messenger ?? throw new ArgumentNullException(nameof(messenger));
        _rules = rules ?? throw new ArgumentNullException(nameof(rules));
    }

    public void ApplyToGroup(UserGroupNode group, Guid styleId)
    {
        if (group is null)
        {
            throw new ArgumentNullException(nameof(group));
        }

        VisualizationStyle style = _styleRepository.LoadByLabel(styleId);
        // One entry per changed screen: its id, the changed properties with their old and new
        // values, and the background change. Both background values stay null when the background
        // was not changed.
        List<(Guid ScreenId, List<(BasePropertyElement Property, object? OldValue, object? NewValue)> Changed, long? OldBackground, long? NewBackground)> touchedScreens =
            new List<(Guid, List<(BasePropertyElement, object?, object?)>, long?, long?)>();

        _host.FreezeEventPublishing();
        // The finally block resumes event publishing even when applying the style throws.
        try
        {
            foreach (UserScreenNode screen in group.Children.OfType<UserScreenNode>())
            {
                List<(BasePropertyElement Property, object? OldValue, object? NewValue)> changed = new();
                foreach (ControlModel control in screen.ScreenModel.ControlElements.OfType<ControlModel>())
                {
                    changed.AddRange(ApplyToControl(style, control));
                }

                long? oldBackground = null;
                long? newBackground = null;
                ApplyScreenBackground(style, screen, ref oldBackground, ref newBackground);

                // A screen is recorded when a control property changed or the background changed,
                // since oldBackground is set only on an actual background change.
                if (changed.Count > 0 || oldBackground.HasValue)
                {
                    touchedScreens.Add((screen.Id, changed, oldBackground, newBackground));
                }
            }
        }
        finally
        {
            _host.UnfreezeEventPublishing();
        }

        // When nothing changed, no host notification and no messages are sent.
        if (touchedScreens.Count == 0)
        {
            return;
        }

        _host.NotifyOnVisualizationChanges(true);
        foreach ((Guid screenId, List<(BasePropertyElement Property, object? OldValue, object? NewValue)> changed, long? oldBackground, long? newBackground) in touchedScreens)
        {
            _messenger.Send(new ScreenBatchPropertyChangedMessage(
                screenId,
                changed.Select(item => item.Property),
                changed.Select(item => item.OldValue),
                changed.Select(item => item.NewValue),
                oldBackground,
                newBackground));
        }
    }

    /// <summary>
    /// Restyles one control using its group's style. A group whose StyleId is Guid.Empty leaves the
    /// control untouched. The list of changes is discarded, so no batch message is sent here.
    /// </summary>
    public void ApplyToControl(UserGroupNode group, ControlModel control)
    {
        if (group is null)
        {
            throw new ArgumentNullException(nameof(group));
        }

        if (control is null)
        {
            throw new ArgumentNullException(nameof(control));
        }

        if (group.StyleId == Guid.Empty)
        {
            return;
        }

        VisualizationStyle style = _styleRepository.LoadByLabel(group.StyleId);
        ApplyToControl(style, control);
    }

    private List<(BasePropertyElement Property, object? OldValue, object? NewValue)> ApplyToControl(
        VisualizationStyle style,
        ControlModel control)
    {
        // Uses the first applied control style whose ControlType equals the control's type. With
        // no match, the control is left unchanged and an empty list is returned.
        ControlStyle? controlStyle = style.ControlStyles.FirstOrDefault(item => item.IsApplied && item.ControlType == control.Type);
        if (controlStyle is null)
        {
            return new List<(BasePropertyElement, object?, object?)>();
        }

        List<(BasePropertyElement Property, object? OldValue, object? NewValue)> changed = new();
        List<StyleProperty> applicableProperties = controlStyle.GetProperties()
            .Where(property => property.IsApplied && control.TryGetProperty(property.Name) is not null)
            .ToList();

        // Plain style values are set first and rule-adjusted ones afterwards. Because rules
        // receive the control, a rule that reads the control's other properties sees the already
        // styled values.
        foreach (StyleProperty styleProperty in applicableProperties.Where(property => !IsAffectedByRule(control, property.Name)))
        {
            ApplyStyleProperty(styleProperty, applyRules: false);
        }

        foreach (StyleProperty styleProperty in applicableProperties.Where(property => IsAffectedByRule(control, property.Name)))
        {
            ApplyStyleProperty(styleProperty, applyRules: true);
        }

        return changed;

        void ApplyStyleProperty(StyleProperty styleProperty, bool applyRules)
        {
            BasePropertyElement property = control.TryGetProperty(styleProperty.Name)!;
            object? value = applyRules ? ApplyRules(control, styleProperty.Name, styleProperty.Value) : styleProperty.Value;
            object? oldValue = property.Value;

            // A value equal to the current one is skipped and not recorded. A null current value
            // always goes on to SetValue.
            if (oldValue is not null && oldValue.Equals(value))
            {
                return;
            }

            // A change is recorded only when SetValue reports success. The value recorded as new
            // is read back from the property rather than the requested value.
            if (property.SetValue(value, true, false))
            {
                changed.Add((property, oldValue, property.Value));
            }
        }
    }

    private bool IsAffectedByRule(ControlModel control, string propertyName)
    {
        return _rules.Any(rule => rule.CanApply(control, propertyName));
    }

    /// <summary>
    /// Passes the value through every rule in list order, each rule receiving the previous rule's
    /// result. CanApply is not checked here.
    /// </summary>
    private object? ApplyRules(ControlModel control, string propertyName, object? value)
    {
        foreach (IStylePropertyRule rule in _rules)
        {
            value = rule.Apply(control, propertyName, value);
        }

        return value;
    }

    private static void ApplyScreenBackground(
        VisualizationStyle style,
        UserScreenNode screen,
        ref long? oldValue,
        ref long? newValue)
    {
        // Screens that are not graphical keep their background, and both ref values stay null.
        if (screen.ScreenModel is not IGraphicalUserScreen graphicalScreen)
        {
            return;
        }

        long backgroundColor = style.Parameters.BackgroundColor;
        // An equal color also leaves both ref values null, so the screen is not counted as changed
        // for its background.
        if (graphicalScreen.BackgroundColor == backgroundColor)
        {
            return;
        }

        oldValue = graphicalScreen.BackgroundColor;
        graphicalScreen.BackgroundColor = backgroundColor;
        newValue = backgroundColor;
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.General;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;

/// <summary>
/// Represents the visualization style (the aggregate, the entity).
/// </summary>
public class VisualizationStyle : Entity<Guid>
{
    /// <summary>
    /// The constructor copies the input into this array, so later changes to the source sequence do
    /// not reach it. UpdateControlStyle replaces entries in place.
    /// </summary>
    private readonly ControlStyle[] _controlStyles;
    /// <summary>
    /// Every change replaces this with a new Guid. The uniqueness attribute pairs it with UniqueId,
    /// so each change becomes a distinct version.
    /// </summary>
    private Guid _modificationLabel;
    
    private VisualizationStyle(StyleParameters generalStyle, 
                               IEnumerable<ControlStyle> controlStyles,
                               Guid uniqueId,
                               Guid modificationLabel,
                               bool isSystem, 
                               DateTime creationDateTime,
                               DateTime modificationDateTime)
    {
        Parameters = generalStyle ?? throw new ArgumentNullException(nameof(generalStyle));
        // ToArray runs the sequence once. For CloneWithNewName, this is the point where each
        // control style is cloned.
        _controlStyles = (controlStyles ?? throw new ArgumentNullException(nameof(controlStyles))).ToArray();
        UniqueId = uniqueId;
        _modificationLabel = modificationLabel;
        IsSystem = isSystem;
        CreationDateTime = creationDateTime;
        ModificationDateTime = modificationDateTime;
    }

    /// <summary>
    /// Creates a new instance of this style as a regular feature.
    /// </summary>
    /// <param name="styleProvider">Style provider containing default values of this style.</param>
    /// <param name="name">Name of the style.</param>
    /// <returns>
    /// New instance of <see cref="VisualizationStyle"/> 
    /// with <see cref="IsSystem"/> == false.
    /// </returns>
    /// <exception cref="ArgumentNullException">Thrown when one of the arguments is a null-reference.</exception>
    public static VisualizationStyle AsDefault(IStyleProvider styleProvider, string name)
    {
        if (styleProvider == null)
        {
            throw new ArgumentNullException(nameof(styleProvider));
        }

        if (name == null)
        {
            throw new ArgumentNullException(nameof(name));
        }
        
        var defaultStyleParameters = new StyleParameters
        {
            Name = name
        };
        
        // A regular style gets fresh Guids for both id and label. The two DateTime.Now reads are
        // separate and may differ by a few ticks.
        return new VisualizationStyle(defaultStyleParameters, 
                                      styleProvider.CreateControlStyles(),
                                      Guid.NewGuid(),
                                      Guid.NewGuid(),
                                      false,
                                      DateTime.Now,
                                      DateTime.Now);
    }

    /// <summary>
    /// Creates a new instance of this style as a non-removable system feature.
    /// </summary>
    /// <param name="styleProvider">Style provider containing default values of this style.</param>
    /// <param name="name">Name of the style.</param>
    /// <returns>
    /// New instance of <see cref="VisualizationStyle"/> 
    /// with <see cref="IsSystem"/> == true.
    /// </returns>
    /// <exception cref="ArgumentNullException">Thrown when one of the arguments is a null-reference.</exception>
    public static VisualizationStyle AsSystem(IStyleProvider styleProvider, string name)
    {
        if (styleProvider == null)
        {
            throw new ArgumentNullException(nameof(styleProvider));
        }

        if (name == null)
        {
            throw new ArgumentNullException(nameof(name));
        }
        
        var defaultStyleParameters = new StyleParameters
        {
            Name = name
        };
        
        // Every system style built here shares UniqueId Guid.Empty, and its label stays Guid.Empty
        // until the first update.
        return new VisualizationStyle(defaultStyleParameters, 
                                      styleProvider.CreateControlStyles(),
                                      Guid.Empty,
                                      Guid.Empty,
                                      true,
                                      DateTime.Now,
                                      DateTime.Now);
    }

    /// <summary>
    /// Creates a copy of the instance of this class with a new name
    /// and different modification label.
    /// </summary>
    /// <param name="name">New name of the style.</param>
    /// <returns>Copy of the instance of this class with a new name.</returns>
    /// <exception cref="ArgumentNullException">Thrown when name is a null-reference.</exception>
    public VisualizationStyle CloneWithNewName(string name)
    {
        // This throws ArgumentNullException before anything is copied. The clone is never a system
        // style, even when this one is, and it gets a new id and label.
        var parameters = Parameters.CloneWithNewName(name);
        return new VisualizationStyle(parameters, 
                                      ControlStyles.Select(item => item.Clone()),
                                      Guid.NewGuid(),
                                      Guid.NewGuid(),
                                      false,
                                      DateTime.Now,
                                      DateTime.Now);
    }

    /// <summary>
    /// Ids, flag and timestamps are restored unchanged. No new label is generated, unlike in the
    /// factory methods.
    /// </summary>
    internal static VisualizationStyle FromSnapshot(VisualizationStyleSnapshot snapshot)
    {
        if (snapshot == null)
        {
            throw new ArgumentNullException(nameof(snapshot));    
        }
        
        return new VisualizationStyle(snapshot.GeneralParameters, 
                                      snapshot.ControlStyles,
                                      snapshot.UniqueId,
                                      snapshot.ModificationLabel,
                                      snapshot.IsSystem,
                                      snapshot.CreationDateTime,
                                      snapshot.ModificationDateTime);
    }

    /// <summary>
    /// Updates style parameters.
    /// </summary>
    /// <param name="parameters">New style parameters.</param>
    /// <exception cref="ArgumentNullException">Thrown when the value is a null-reference.</exception>
    public void UpdateStyleParameters(StyleParameters parameters)
    {
        // Any call changes the label, even with parameters equal to the current ones.
        Parameters = parameters ?? throw new ArgumentNullException(nameof(parameters));
        ChangeModificationLabel();
    }

    /// <summary>
    /// Updates control style.
    /// </summary>
    /// <param name="controlStyle">New control style.</param>
    /// <exception cref="ArgumentNullException">Thrown when the value is a null-reference.</exception>
    /// <exception cref="InvalidOperationException">Thrown when control style for this control is not found.</exception>
    public void UpdateControlStyle(ControlStyle controlStyle)
    {
        if (controlStyle == null!)
        {
            throw new ArgumentNullException(nameof(controlStyle));
        }

        // Entries are matched by ControlType, and only the first match is used.
        var controlStyleIndex = 
            Array.FindIndex(_controlStyles, 
                            item => item.ControlType == controlStyle.ControlType);
        // An update can only replace an existing control type, never add a new one.
        if (controlStyleIndex < 0)
        {
            throw new InvalidOperationException(
                $"Control style for '{controlStyle.ControlType}' not found");
        }

        // The caller's instance is stored as is, without a clone.
        _controlStyles[controlStyleIndex] = controlStyle;
        ChangeModificationLabel();
    }

    private void ChangeModificationLabel()
    {
        // Label and timestamp always change together. ModificationDateTime uses local time, as at
        // creation.
        _modificationLabel = Guid.NewGuid();
        ModificationDateTime = DateTime.Now;
    }

    /// <summary>
    /// Gets the unique identifier of the style.
    /// </summary>
    public Guid UniqueId { get; }
    
    /// <summary>
    /// Gets the label of the version of the current entry of this style.
    /// </summary>
    public Guid ModificationLabel => _modificationLabel;

    /// <summary>
    /// Gets date and time when this style was created.
    /// </summary>
    public DateTime CreationDateTime { get; }
    
    /// <summary>
    /// Gets date and time when this style was changed.
    /// </summary>
    public DateTime ModificationDateTime { get; private set; }

    /// <summary>
    /// Gets a value indicating whether this style is a system style.
    /// </summary>
    public bool IsSystem { get; }

    /// <summary>
    /// Gets parameters of this style.
    /// </summary>
    public StyleParameters Parameters { get; private set; }
    
    /// <summary>
    /// Gets the collection of control styles.
    /// </summary>
    public IReadOnlyCollection<ControlStyle> ControlStyles => _controlStyles;

    /// <inheritdoc />
    protected override Guid GetUniqueAttribute() 
        => UniqueId;
}

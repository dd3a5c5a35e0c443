/*
 * Top node of the screens tree that cannot be renamed or moved and has an empty FullName, so child
 * paths start at the groups. Besides being the parent of the groups, it exposes the current
 * theme's focus border thickness and color in the property grid. Changes are written straight into
 * the theme and announced with a messenger message before PropertyChanged is raised.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Converters;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.ColorSelection;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.GraphicStyles;
using Jalmenex.LibraryGraphDisplay.Messages;
using Jalmenex.LibraryGraphDisplay.Properties;
using ITheme = Jalmenex.LibraryGraphDisplay.GraphicStyles.ITheme;

namespace Jalmenex.LibraryGraphDisplay.Tree.Models;

public class RootNode : BaseTreeNode
{
    private readonly IMessenger _messenger;
    private readonly IThemeManager _themeManager;

    private ITheme CurrentTheme => _themeManager.CurrentTheme;

    public RootNode(IThemeManager themeManager, IMessenger messenger)
        : base(Resources.ScreensGroups, string.Empty, messenger)
    {
        _themeManager = themeManager;
        _messenger = messenger;
    }

    #region BaseTreeNode

    [Browsable(false)]
    public override string Title
    {
        get => base.Title;
        // Setting the title is refused with an exception, while the getter returns the title given
        // at construction.
        set => throw new NotSupportedException();
    }

    protected override bool CanRenameNode => false;

    public override Image? Image => null;

    public override string FullName => string.Empty;

    public override bool CanMoveTo(ITreeNode newParent, int position)
    {
        return false;
    }

    #endregion

    #region Focus Border

    [LocalizableDisplayName(nameof(Resources.Thickness))]
    [LocalizableCategory(nameof(Resources.FocusBorder))]
    [TypeConverter(typeof(PropertyGridEnumConverter))]
    public FocusBorderThickness FocusBorderThickness
    {
        // The theme stores the width as an int that is cast to and from the enum; an equal value
        // returns early, so no message or notification is sent.
        get => (FocusBorderThickness) CurrentTheme.ControlSelectedBorderWidth;
        set
        {
            if ((int) value == CurrentTheme.ControlSelectedBorderWidth)
            {
                return;
            }

            CurrentTheme.ControlSelectedBorderWidth = (int) value;
            _messenger.Send(new FocusBorderThicknessChangedMessage());
            OnPropertyChanged(nameof(FocusBorderThickness));
        }
    }

    /// <summary>
    /// Returning false tells the property grid and designer serialization that the value never
    /// needs saving, so it is not shown as modified.
    /// </summary>
    public static bool ShouldSerializeFocusBorderThickness() { return false; }

    [LocalizableDisplayName(nameof(Resources.Color))]
    [LocalizableCategory(nameof(Resources.FocusBorder))]
    [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(ColorCodeToStringConverter))]
    public long FocusBorderColor
    {
        // The color is exposed and compared as a long via ToLong and is written back through
        // ToMediaColor.
        get => CurrentTheme.ControlSelectedBorderColor.ToLong();
        set
        {
            if (CurrentTheme.ControlSelectedBorderColor.ToLong() == value)
            {
                return;
            }

            CurrentTheme.ControlSelectedBorderColor = value.ToMediaColor();
            _messenger.Send(new FocusBorderColorChangedMessage());
            OnPropertyChanged(nameof(FocusBorderColor));
        }
    }
    public static bool ShouldSerializeFocusBorderColor() { return false; }

    #endregion
}

/*
 * Top node of the screen tree; it cannot be renamed or moved and has no icon. It also exposes the
 * editor's focus-border thickness and colour for the property grid. These values are not stored in
 * the node but read from and written to the theme manager's current theme. Each effective change
 * sends a messenger notification followed by PropertyChanged, and the static ShouldSerialize
 * methods keep both properties out of automatic saving.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Converters;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.ColorSelection;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.GraphicStyles;
using Jalmenex.LibraryGraphDisplay.Messages;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.Tree.Models
{
  /// <summary>
  /// Корневой элемент для групп и экранов
  /// </summary>
  public class RootNode : BaseTreeNode
  {
    /// <summary>
    /// Kept as a separate field because the base class's messenger is private and the focus-border
    /// setters need one.
    /// </summary>
    private readonly IMessenger _messenger;
    private readonly IThemeManager _themeManager;

    /// <summary>
    /// Read on every access, so after the theme manager switches themes both properties reflect the
    /// new theme.
    /// </summary>
    private ITheme CurrentTheme => _themeManager.CurrentTheme;

    public RootNode(
      IThemeManager themeManager,
      IMessenger messenger) : 
      base(Resources.ScreensGroups, string.Empty, messenger)
    {
      _themeManager = themeManager;
      _messenger = messenger;
    }

    /// <summary>
    /// Запрет менять имя корневой группе
    /// </summary>
    [Browsable(false)]
    public override string Title
    {
      get
      {
        return base.Title;
      }

      set
      {
        // Unlike the base setter, which silently ignores non-renamable nodes, assignment here
        // throws.
        throw new NotSupportedException();
      }
    }

    protected override bool CanRenameNode
    {
      get
      {
        return false;
      }
    }

    public override Image Image
    {
      get
      {
        return null;
      }
    }

    public override string FullName
    {
      get
      {
        // Empty, so child FullName values start at the group level without a root prefix.
        return string.Empty;
      }
    }

    public override bool CanMoveTo(ITreeNode newParent, int position)
    {
      return false;
    }

    /// <summary>
    /// Толщина рамки выделения элементов на экране редактора
    /// </summary>
    [LocalizableDisplayName("Thickness")]
    [LocalizableCategory("FocusBorder")]
    [TypeConverter(typeof(PropertyGridEnumConverter))]
    public FocusBorderThickness FocusBorderThickness
    {
      get
      {
        // The enum is a direct cast of the theme's integer border width.
        return (FocusBorderThickness) CurrentTheme.ControlSelectedBorderWidth;
      }

      set
      {
        // Unchanged values send no message and raise no notification.
        if ((int) value == CurrentTheme.ControlSelectedBorderWidth)
        {
          return;
        }
        
        CurrentTheme.ControlSelectedBorderWidth = (int) value;
        _messenger.Send(new FocusBorderThicknessChangedMessage());
        OnPropertyChanged(nameof(FocusBorderThickness));
      }
    }

    public static bool ShouldSerializeFocusBorderThickness()
    {
      //! Отключается сохранение параметра в файл автоматически,
      //! т.к. сохранение в файл выполняется в менеджере тем.
      return false;
    }

    /// <summary>
    /// Цвет рамки выделения элементов на экране редактора
    /// </summary>
    [LocalizableDisplayName("Color")]
    [LocalizableCategory("FocusBorder")]
    [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(ColorCodeToStringConverter))]
    public long FocusBorderColor
    {
      get
      {
        return ColorsConverter.ToLong(CurrentTheme.ControlSelectedBorderColor);
      }

      set
      {
        // Compared in the long colour-code form used by the property. The setter converts back
        // with ColorsConverter.ToMediaColor before storing the value in the theme.
        if (ColorsConverter.ToLong(CurrentTheme.ControlSelectedBorderColor) == value)
        {
          return;
        }
        
        CurrentTheme.ControlSelectedBorderColor = ColorsConverter.ToMediaColor(value);
        _messenger.Send(new FocusBorderColorChangedMessage());
        OnPropertyChanged(nameof(FocusBorderColor));
      }
    }

    public static bool ShouldSerializeFocusBorderColor()
    {
      //! Отключается сохранение параметра в файл автоматически,
      //! т.к. сохранение в файл выполняется в менеджере тем.
      return false;
    }
  }
}

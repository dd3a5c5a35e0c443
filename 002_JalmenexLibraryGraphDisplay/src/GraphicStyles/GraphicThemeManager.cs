/*
 * Supplies the editor's graphic theme and persists part of it. One current theme is fixed at
 * construction: the first of the supplied themes, or, when none are supplied, the first of four
 * built-in themes (light, dark, blue, green). Adding or removing themes is not supported.
 * Serialization writes only the selected-border colour and width, and initialization copies those
 * two values back into the same theme object in place.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Persistency;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.GraphicStyles;


internal class GraphicThemeManager(IEnumerable<ITheme>? availableStyles = null) : IThemeManager, IReadOnlyThemeManager, IThemeSerializer
{
    /// <summary>
    /// Only the first theme is kept and the rest of the list is dropped. Null or an empty sequence
    /// falls back to the defaults, so a manager built with no argument uses the light theme.
    /// </summary>
    private readonly ITheme _currentTheme
        = (availableStyles is null || !availableStyles.Any() ? CreateDefaultThemes() : availableStyles).First();

    /// <summary>
    /// Both interface views return the same instance, so changes made through IThemeManager are
    /// seen by IReadOnlyThemeManager readers.
    /// </summary>
    IReadOnlyTheme IReadOnlyThemeManager.CurrentTheme => _currentTheme;
    ITheme IThemeManager.CurrentTheme => _currentTheme;

    /// <summary>
    /// The theme set is fixed, so both AddTheme and RemoveTheme throw NotSupportedException.
    /// </summary>
    public void AddTheme(ITheme style)
    {
        throw new System.NotSupportedException();
    }


    public void RemoveTheme(ITheme style)
    {
        throw new System.NotSupportedException();
    }


    /// <summary>
    /// Each call builds new theme objects through the property getters below, in id order 1 to 4.
    /// </summary>
    private static IEnumerable<ITheme> CreateDefaultThemes()
    {
        return [LightTheme, DarkTheme, BlueTheme, GreenTheme];
    }

    /// <summary>
    /// Every read of this property creates a new GraphicTheme. The four built-in themes differ only
    /// in colours, name and id. Their border widths (1 selected, 2 normal), font sizes (16 and 5),
    /// centered alignment and the inline black, white and grey 136 arguments are identical.
    /// </summary>
    private static ITheme LightTheme
    {
        get
        {
            var menuBackColor = Colors.White;
            var menuForeColor = Color.FromRgb(242, 242, 242);
            var menuClickBackColor = Color.FromRgb(51, 51, 51);
            var menuClickForeColor = Color.FromRgb(0, 146, 69);
            var contextMenuBackColor = Color.FromRgb(242, 242, 242);
            var contextMenuForeColor = Color.FromRgb(255, 255, 255);
            var visualScreenBackColor = Color.FromRgb(242, 242, 242);
            var controlSelectedBorderColor = Color.FromRgb(128, 128, 128);
            var controlInEditBorderColor = Color.FromRgb(179, 179, 179);
            var controlBorderColor = Color.FromRgb(128, 128, 128);
            var adornerBorderColor = Colors.Black;
            var lineColor = Colors.Black;
            var controlSelectedBorderWidth = 1;
            var controlBorderWidth = 2;
            var indicationControlFontSize = 16;
            var indicationControlHorizontalContentAlignment = HorizontalAlignment.Center;
            var controlTextBlockFontSize = 5;
            var themeName = Resources.StyleLightName;
            var id = 1;
            // Arguments are positional and follow the GraphicTheme constructor, not the order of
            // the locals above; for example, menuClickForeColor is passed after lineColor.
            return new GraphicTheme(menuBackColor, menuForeColor, menuClickBackColor, contextMenuBackColor, contextMenuForeColor, adornerBorderColor, Colors.Black, controlBorderColor, lineColor, menuClickForeColor, visualScreenBackColor, controlInEditBorderColor, controlSelectedBorderColor, Colors.White, Color.FromRgb(136, 136, 136), controlSelectedBorderWidth, controlBorderWidth, indicationControlFontSize, indicationControlHorizontalContentAlignment, controlTextBlockFontSize, themeName, id);
        }
    }

    /// <summary>
    /// This theme keeps the light theme's layout but uses darker menus, orange accents and a white
    /// adorner border, with id 2.
    /// </summary>
    private static ITheme DarkTheme
    {
        get
        {
            var menuBackColor = Color.FromRgb(51, 51, 51);
            var menuForeColor = Color.FromRgb(230, 230, 230);
            var menuClickBackColor = Color.FromRgb(0, 0, 0);
            var menuClickForeColor = Color.FromRgb(255, 147, 30);
            var contextMenuBackColor = Color.FromRgb(153, 153, 153);
            var contextMenuForeColor = Color.FromRgb(51, 51, 51);
            var visualScreenBackColor = Color.FromRgb(230, 230, 230);
            var controlSelectedBorderColor = Color.FromRgb(255, 147, 30);
            var controlInEditBorderColor = Color.FromRgb(179, 179, 179);
            var controlBorderColor = Color.FromRgb(102, 102, 102);
            var adornerBorderColor = Colors.White;
            var lineColor = Colors.Black;
            var controlSelectedBorderWidth = 1;
            var controlBorderWidth = 2;
            var indicationControlFontSize = 16;
            var textControlHorizontalContentAlignment = HorizontalAlignment.Center;
            var controlTextBlockFontSize = 5;
            var themeName = Resources.StyleDarkName;
            var id = 2;
            return new GraphicTheme(menuBackColor, menuForeColor, menuClickBackColor, contextMenuBackColor, contextMenuForeColor, adornerBorderColor, Colors.Black, controlBorderColor, lineColor, menuClickForeColor, visualScreenBackColor, controlInEditBorderColor, controlSelectedBorderColor, Colors.White, Color.FromRgb(136, 136, 136), controlSelectedBorderWidth, controlBorderWidth, indicationControlFontSize, textControlHorizontalContentAlignment, controlTextBlockFontSize, themeName, id);
        }
    }

    /// <summary>
    /// This is the blue palette variant, with id 3.
    /// </summary>
    private static ITheme BlueTheme
    {
        get
        {
            var menuBackColor = Color.FromRgb(192, 209, 242);
            var menuForeColor = Color.FromRgb(255, 255, 255);
            var menuClickBackColor = Color.FromRgb(142, 185, 221);
            var menuClickForeColor = Color.FromRgb(47, 86, 119);
            var contextMenuBackColor = Color.FromRgb(242, 242, 242);
            var contextMenuForeColor = Color.FromRgb(192, 209, 242);
            var visualScreenBackColor = Color.FromRgb(255, 255, 255);
            var controlSelectedBorderColor = Color.FromRgb(47, 86, 119);
            var controlInEditBorderColor = Color.FromRgb(110, 154, 209);
            var controlBorderColor = Color.FromRgb(110, 154, 209);
            var adornerBorderColor = Colors.Black;
            var lineColor = Colors.Black;
            var controlSelectedBorderWidth = 1;
            var controlBorderWidth = 2;
            var indicationControlFontSize = 16;
            var textControlHorizontalContentAlignment = HorizontalAlignment.Center;
            var controlTextBlockFontSize = 5;
            var themeName = Resources.StyleBlueName;
            var id = 3;
            return new GraphicTheme(menuBackColor, menuForeColor, menuClickBackColor, contextMenuBackColor, contextMenuForeColor, adornerBorderColor, Colors.Black, controlBorderColor, lineColor, menuClickForeColor, visualScreenBackColor, controlInEditBorderColor, controlSelectedBorderColor, Colors.White, Color.FromRgb(136, 136, 136), controlSelectedBorderWidth, controlBorderWidth, indicationControlFontSize, textControlHorizontalContentAlignment, controlTextBlockFontSize, themeName, id);
        }
    }

    /// <summary>
    /// In this green variant the selected and normal control borders share one teal colour; its id
    /// is 4.
    /// </summary>
    private static ITheme GreenTheme
    {
        get
        {
            var menuBackColor = Colors.White;
            var menuForeColor = Colors.White;
            var menuClickBackColor = Color.FromRgb(51, 51, 51);
            var menuClickForeColor = Color.FromRgb(0, 143, 134);
            var contextMenuBackColor = Color.FromRgb(242, 242, 242);
            var contextMenuForeColor = Colors.White;
            var visualScreenBackColor = Colors.White;
            var controlSelectedBorderColor = Color.FromRgb(0, 143, 134);
            var controlInEditBorderColor = Color.FromRgb(204, 204, 204);
            var controlBorderColor = Color.FromRgb(0, 143, 134);
            var adornerBorderColor = Colors.Black;
            var lineColor = Colors.Black;
            var controlSelectedBorderWidth = 1;
            var controlBorderWidth = 2;
            var indicationControlFontSize = 16;
            var textControlHorizontalContentAlignment = HorizontalAlignment.Center;
            var controlTextBlockFontSize = 5;
            var themeName = Resources.StyleGreenName;
            var id = 4;
            return new GraphicTheme(menuBackColor, menuForeColor, menuClickBackColor, contextMenuBackColor, contextMenuForeColor, adornerBorderColor, Colors.Black, controlBorderColor, lineColor, menuClickForeColor, visualScreenBackColor, controlInEditBorderColor, controlSelectedBorderColor, Colors.White, Color.FromRgb(136, 136, 136), controlSelectedBorderWidth, controlBorderWidth, indicationControlFontSize, textControlHorizontalContentAlignment, controlTextBlockFontSize, themeName, id);
        }
    }

    /// <summary>
    /// Only two values are written, as a one-element array, and no other theme setting is saved by
    /// this method.
    /// </summary>
    public IEnumerable<PersistenceTheme> SerializeCurrentThemes()
    {
        return new PersistenceTheme[]
        {
            new()
            {
                ControlSelectedBorderColor = _currentTheme.ControlSelectedBorderColor,
                ControlSelectedBorderWidth = _currentTheme.ControlSelectedBorderWidth
            }
        };
    }

    /// <summary>
    /// This reverses SerializeCurrentThemes: only the first entry is used and extra entries are
    /// ignored. An empty sequence makes First throw InvalidOperationException, and a null one
    /// throws ArgumentNullException.
    /// </summary>
    public void InitializeCurrentThemes(IEnumerable<PersistenceTheme> themes)
    {
        var persistenceTheme = themes.First();

        // The values are written into the shared current theme object instead of replacing it, so
        // every holder of that reference sees the restored colour and width.
        _currentTheme.ControlSelectedBorderColor = persistenceTheme.ControlSelectedBorderColor;
        _currentTheme.ControlSelectedBorderWidth = persistenceTheme.ControlSelectedBorderWidth;
    }
}

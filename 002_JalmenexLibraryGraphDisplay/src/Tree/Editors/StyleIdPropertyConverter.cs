/*
 * Property grid converter that shows a style id as the style's name. It reaches the style
 * repository through the view model being edited and picks the matching style. When there is no
 * repository or no match, it falls back to the not-set resource text.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.Tree.Editors;

internal sealed class StyleIdPropertyConverter : TypeConverter
{
    public override bool CanConvertTo(ITypeDescriptorContext? context, Type? destinationType)
    {
        return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
    }

    public override object ConvertTo(ITypeDescriptorContext? context, CultureInfo? culture, object? value, Type? destinationType)
    {
        if (destinationType != typeof(string) || value is not Guid modificationLabel)
        {
            return base.ConvertTo(context, culture, value, destinationType)!;
        }

        var styleRepository = GetStyleRepository(context);
        // An empty Guid stands for the system style, so it matches the first style with IsSystem
        // set; any other Guid must equal a style's ModificationLabel.
        var style = styleRepository?.LoadAll().FirstOrDefault(item =>
            modificationLabel == Guid.Empty ? item.IsSystem : item.ModificationLabel == modificationLabel);
        return style is null
            ? Resources.GroupStyleNotSet
            : style.Parameters.Name;
    }

    private static IStyleRepository? GetStyleRepository(ITypeDescriptorContext? context)
    {
        if (context?.Instance is not BasePropertyGridViewModel viewModel)
        {
            return null;
        }

        // A view model that cannot supply the repository throws InvalidOperationException, which
        // becomes null so that conversion still yields the not-set text.
        try
        {
            return viewModel.GetDependency<IStyleRepository>();
        }
        catch (InvalidOperationException)
        {
            return null;
        }
    }
}

using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Nevron.UI.WinForm.Controls;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.Attributes;

namespace Jalmenex.InputOutputModule.Views;

internal static class DeviceDescriptionExtensions
{
    /// <summary>
    /// Combo box items for the enum values the device offers, shown by their description: a value is
    /// left out when one of its DeviceBrowsable attributes rejects the device, as in DynamicPropertyEnumConverter.
    /// </summary>
    internal static object[] GetComboBoxItemsForDevice<TEnum>(this DeviceDescription description) =>
        typeof(TEnum).GetFields(BindingFlags.Public | BindingFlags.Static)
            .Where(field => field.GetCustomAttributes<DeviceBrowsableAttribute>().All(item => item.IsBrowsable(description)))
            .Select(field => (object)new NListBoxItem { Text = field.GetCustomAttribute<DescriptionAttribute>()?.Description ?? field.Name, Tag = field.GetValue(null) })
            .ToArray();
}

/*
 * Keeps the active toggle-button count of a visual control between 1 and a ceiling set by the
 * control's toggle type and its list of strings. CheckValue reads the parent's Strings and
 * ToggleButtonsType properties, works out the ceiling, converts the entered value against that
 * range, and then replaces an out-of-range value with the nearest bound. A value already inside
 * the range is left exactly as entered. Each instance is built with the next validator, which is
 * handed to the base class.
 */
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Models;
using Jalmenex.GraphicInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators
{
    [Serializable]
    internal sealed class ActiveToggleButtonsCountValidator : BasePropertyValidator
    {
        public ActiveToggleButtonsCountValidator(BasePropertyValidator next)
            : base(next)
        {
        }

        protected override void CheckValue(ref object newValue, IControl parent)
        {
            // Parents that are not visual control models are skipped, so newValue passes through
            // unchanged.
            if (!(parent is VisualControlModel))
            {
                return;
            }

            IEnumerable<IStringGroupItem> strings = GetStringsFromParent(parent);
            // Example: a CheckBox control with three strings gets a ceiling of 3, while a
            // RadioButton control gets 1 whatever its string count.
            UInt16 maxActiveToggleButtonsCount = GetMaxActiveToggleButtonsCount(GetToggleButtonsTypeFromParent(parent), strings.Count());
            UInt16 activeToggleButtonsCount = ToUInt16(newValue, 1, maxActiveToggleButtonsCount);
            CheckValueInValidRange(ref newValue, activeToggleButtonsCount, 1u, maxActiveToggleButtonsCount, strings.Count());
        }

        private static IEnumerable<IStringGroupItem> GetStringsFromParent(IControl parent)
        {
            // Yields null, and so throws, when the property is absent, its value is not a
            // StringGroup, or that group has no Strings.
            IEnumerable<IStringGroupItem>? strings = (parent.GetProperty("Strings")?.Value as StringGroup)?.Strings;
            if (strings == null)
            {
                throw new InvalidOperationException();
            }
            return strings;
        }

        private static ToggleButtonsType GetToggleButtonsTypeFromParent(IControl parent)
        {
            // Throws when the property is missing or null, and again below when its value is not a
            // ToggleButtonsType.
            object thisValidatableValue = parent.GetProperty("ToggleButtonsType")?.Value ?? throw new InvalidOperationException();
            if (thisValidatableValue is ToggleButtonsType type)
            {
                return type;
            }
            else
            {
                throw new InvalidOperationException();
            }
        }

        private static ushort GetMaxActiveToggleButtonsCount(ToggleButtonsType type, int stringCount)
        {
            // Any toggle type other than these two throws NotSupportedException.
            return type switch
            {
                ToggleButtonsType.RadioButton => 1,
                ToggleButtonsType.CheckBox => (ushort)stringCount,
                _ => throw new NotSupportedException(nameof(type))
            };
        }

        private static void CheckValueInValidRange(ref object newValue, uint activeToggleButtonsCount, uint minValue, uint maxValue, int stringsCount)
        {
            try
            {
                // Example with a ceiling of 3: an entry of 5 becomes the uint 3, and an entry of 0
                // becomes the uint 1. Both checks run in turn, so the minimum check runs last.
                if (activeToggleButtonsCount > maxValue)
                {
                    newValue = maxValue;
                }
                if (activeToggleButtonsCount < minValue)
                {
                    newValue = minValue;
                }
            }
            catch (Exception)
            {
                throw new InvalidOperationException(string.Format(Resources.ErrorValueIsNotInteger, 1, stringsCount));
            }
        }
    }
}

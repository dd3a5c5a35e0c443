/*
 * Chooses a renderer by the descriptor's exact runtime type. A SymbolsDisplay gets a text
 * rendering whose text drawer is built from the display's CodePage. Any other type, including
 * subclasses of SymbolsDisplay, throws NotSupportedException.
 */
using Jalmenex.ProgrammableRelay;
using Jalmenex.Visualization.Strategies;
using System;

namespace Jalmenex.Visualization.Factories
{
    internal sealed class DisplayRenderingFactory
    {
        internal static DisplayBaseRendering Create(BaseDisplayDescriptor display)
        {
            Type type = display.GetType();

            if (type == typeof(SymbolsDisplay))
            {
                return new TextDisplayRendering(display, new DrawTextCodePageWindows(display.CodePage));
            }

            throw new NotSupportedException(String.Format(Properties.Resources.DisplayTypeNotSupported, type));
        }
    }
}

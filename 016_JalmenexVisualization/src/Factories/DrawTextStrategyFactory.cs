/*
 * Picks the text-drawing strategy for a code page: only 1251 yields DrawTextWindows1251, and any
 * other value throws NotSupportedException with the code page formatted into the resource message.
 */
using System;
using System.Collections.Generic;
using Jalmenex.Visualization.Properties;

namespace Jalmenex.Visualization.Factories
{
    internal sealed class DrawTextStrategyFactory
    {
        internal static Strategies.IDrawTextStrategy Create(int codePage, IDictionary<char, int> specSymbols)
        {
            switch (codePage)
            {
                case 1251:
                    return new Strategies.DrawTextWindows1251();
                default:
                    throw new NotSupportedException(string.Format(Resources.CodePageError, codePage));
            }
        }
    }
}

/*
 * Checks whether text can be shown by encoding it to code page 1251 and accepting only certain
 * byte values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Jalmenex.Visualization.Strategies
{
	/// <summary>
	/// Представляет class реализующий алгоритм проверки текта для дисплея контроллера и компьютера.
	/// </summary>
	[Serializable]
	internal sealed class DrawTextWindows1251 : IDrawTextStrategy
	{
		public bool CanDrawText(String text, IDictionary<Char, Int32> specSymbols)
		{
			Encoding winEncoding = Encoding.GetEncoding(1251, new EncoderExceptionFallback(), new DecoderExceptionFallback());

			Byte[] data;
			try
			{
				// Characters listed as special symbols are dropped before encoding. A character
				// with no 1251 mapping, or null text with a non-null symbol table, returns false.
				char[] filteredChars = specSymbols == null ? text.ToCharArray() : text.Where(ch =>  !specSymbols.ContainsKey(ch)).ToArray();
				data = winEncoding.GetBytes(filteredChars);
			}
			catch (EncoderFallbackException)
			{
				return false;
			}
			catch (ArgumentNullException)
			{
				return false;
			}

			// Accepted bytes are 32–122 except 92, plus 192–255 and 126, 168, 171, 184 and 187.
			// Any other byte fails the text, and empty text passes.
			return !data.Any(s => (!((s >= 32 && s <= 122) && s != 92)) && (!(s >= 192 && s <= 255)) && (s != 126) && (s != 168) && (s != 184) && (s != 171) && (s != 187));
		}
	}
}

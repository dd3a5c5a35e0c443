using System;

namespace Jalmenex.ProgrammableRelay
{
	/// <summary>
	/// Описатель функционального блока
	/// </summary>
    [Serializable]
	public sealed class FunctionalBlockDescriptor
	{
        /// <summary>
        /// Модификатор блока, используется, если встречается несколько блоков одного вида
        /// </summary>
		public int Number { get; set; }
        /// <summary>
        /// Тип блока
        /// </summary>
		public FB FB { get; set; }
	}
}

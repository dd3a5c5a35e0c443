/*
 * Hands out sequential 16-bit ids. Each call increments first, so the first id is start + 1. After
 * an id equal to the end value is returned, the next call throws.
 */
using System;
using Jalmenex.FtVisualizationFormatAdapter.Interfaces;

namespace Jalmenex.FtVisualizationFormatAdapter
{
	public class PR3XXIdGenerator : IIdGenerator
	{
		// Поля.
		private ushort _id16;
		private readonly ushort _id16Max;
		private bool _id16Overflow;

		// Конструкторы.
		public PR3XXIdGenerator(ushort id16Start = 0, ushort id16End = ushort.MaxValue)
		{
			_id16 = id16Start;
			_id16Max = id16End;
			_id16Overflow = false;
		}

		// Поведение.
		public ushort GetUInt16Id()
		{
			if (_id16Overflow)
				throw new ArgumentOutOfRangeException();
			_id16++;
			if (_id16 == _id16Max)
				_id16Overflow = true;

			return _id16;
		}

		public void Reset16Id()
		{
			// Resets to 0, not to the constructor's start value.
			_id16 = 0;
			_id16Overflow = false;
		}
	}
}

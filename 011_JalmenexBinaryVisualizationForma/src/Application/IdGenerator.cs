/*
 * Hands out sequential 16-bit ids, incrementing before it returns, so the start value itself is
 * never returned. new IdGenerator(0, 65535) yields 1 through 65535 and then throws
 * ArgumentOutOfRangeException.
 */
using Jalmenex.BinaryVisualizationFormat.Domain;
using System;

namespace Jalmenex.BinaryVisualizationFormat.Application
{
    public class IdGenerator : IIdGenerator
    {
        private ushort _current;
        private readonly ushort _idMax;

        public IdGenerator(ushort idStart = 0, ushort idEnd = ushort.MaxValue)
        {
            _current = idStart;
            _idMax = idEnd;
        }

        public ushort GetNextId()
        {
            if (_current == _idMax)
            {
                throw new ArgumentOutOfRangeException();
            }

            return ++_current;
        }
    }
}

using System;
using System.Runtime.Serialization;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Все исключения для Bingo должы наследоваться от этого класа.
    /// </summary>
    [Serializable]
    public class BingoException : ProgrammableRelayException
    {
        public BingoException()
        {
        }

        public BingoException(string message) : base(message)
        {
        }

        public BingoException(string message, Exception inner) : base(message, inner)
        {
        }

        protected BingoException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// Сериализация логики работы программы в бинарном виде не поддерживает сериализацию для данной сеции .
    /// </summary>
    [Serializable]
    public class BingoUnsupportedTypeException : BingoException
    {
        public BingoUnsupportedTypeException()
        {
        }

        public BingoUnsupportedTypeException(string message) : base(message)
        {
        }

        public BingoUnsupportedTypeException(string message, Exception inner) : base(message, inner)
        {
        }

        protected BingoUnsupportedTypeException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}

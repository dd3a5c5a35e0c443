using System;
using System.IO;
using Jalmenex.ProgrammableRelay.Helper;

namespace Jalmenex.ProgrammableRelay.LowLevelStructures
{
    /// <summary>
    /// Базовый тип для формирования статуса внешнего модуля.
    /// </summary>
    public abstract class BaseModuleParameters
    {
        [BingoIgnoreField]
        private readonly IGeneratorFacade _generatorFacade;

        /// <summary>
        /// Инициализирует объект <see cref="BaseModuleParameters"/>.
        /// </summary>
        /// <param name="generatorFacade">Фасад генератора код объекта</param>
        protected BaseModuleParameters(IGeneratorFacade generatorFacade)
        {
            if (generatorFacade == null)
                throw new ArgumentNullException("generatorFacade");
            _generatorFacade = generatorFacade;
        }

        /// <summary>
        /// Разместить в потоке.
        /// </summary>
        /// <param name="stream">Строится поток/</param>
        /// <param name="address">Адрес в потоке, отъюстированный по выравниванию.</param>
        /// <param name="program">Программный код объекта.</param>
        public void Build(Stream stream, ref int address,ProgramCode program)
        {
            // A new Bingo is made for each call over the given stream; the bytes it writes are
            // measured from where the stream is now.
            var bingo = _generatorFacade.CreateBingo(stream);
            long beginPosition = bingo.Position;
            bingo.Write(this);
            // address is moved on by exactly the number of bytes written, so later structures are
            // placed right after this one, with no added padding.
            address += (int)(bingo.Position - beginPosition);
        }

    }
}

using System;
using Jalmenex.ProgrammableRelay.Interfaces;
using Jalmenex.ProgrammableRelay.Structures;

namespace Jalmenex.ProgrammableRelay.Series200
{
    /// <summary>
    ///     Базовый полезный код для контейнеров логики.
    /// </summary>
    public abstract class ContainerLogicBase : BaseContainer, ILogicContainer
    {
        #region Fields

        /// <summary>
        /// Идентификатор.
        /// </summary>
        protected int _id;

        /// <summary>
        ///     Размер контейнера.
        /// </summary>
        protected int _size;

        /// <summary>
        ///     Параметры выполнения задачи.
        /// </summary>
        protected ProgrammSetups _setups;

        /// <summary>
        ///     Таблица синхронизации.
        /// </summary>
        protected SyncTable _table;

        /// <summary>
        ///     Виртуальная память исполнителя.
        /// </summary>
        protected InterpretatorMemory _imem;

        /// <summary>
        /// Дескриптор программы.
        /// </summary>
        protected ProgramDescriptor _prg;

        #endregion

        #region Properties

        /// <summary>
        ///     Параметры выполнения задачи.
        /// </summary>
        public override ProgrammSetups Setups
        {
            get { return _setups; }
            set { _setups = value; }
        }
        /// <summary>
        ///     Идентификатор.
        /// </summary>
        public override int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        ///     Дескриптор программы.
        /// </summary>
        internal ProgramDescriptor ProgramDescriptor
        {
            get { return _prg; }
        }

        #endregion

        #region Methods override

        /// <summary>
        ///     Получает таблицу синхронизации.
        /// </summary>
        /// <returns>Таблица синхронизации.</returns>
        protected internal override ISyncTable GetSyncTable()
        {
            return _table;
        }

        #endregion

        #region Interface implementations

        /// <summary>
        /// Получает или устанавливает дескриптор программы.
        /// </summary>
        ProgramDescriptor ILogicContainer.ProgramDescriptor
        {
            get
            {
                return _prg;
            }
            // Through the interface the descriptor can be set only once and never to null; a
            // second assignment throws.
            set
            {
                if (_prg != null)
                {
                    throw new InvalidOperationException();
                }

                _prg = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Устанавливает дескриптор программы.
        /// </summary>
        /// <param name="program">Дескриптор программы.</param>
        public void SetProgramDescriptor(ProgramDescriptor program)
        {
            // Unlike the interface setter, this replaces any existing descriptor and accepts null.
            _prg = program;
        }
        /// <summary>
        ///     Выполняет получение смещения на поле размера контейнера.
        /// </summary>
        /// <param name="architecture">Архитектура.</param>
        /// <returns>Смещение.</returns>
        public int GetOffsetToSize(Architecture architecture)
        {
            // The offset is that of the size field in the container layout for the given
            // architecture.
            return Bingo.OffsetOf(this, nameof(_size), architecture);
        }

        #endregion
    }
}

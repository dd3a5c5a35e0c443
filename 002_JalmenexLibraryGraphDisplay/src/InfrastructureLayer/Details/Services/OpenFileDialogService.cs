using System;
using Microsoft.Win32;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Services
{
    /// <summary>
    /// Сервис, обеспечивающий взаимодействие с <see cref="OpenFileDialog"/>.
    /// </summary>
    internal class OpenFileDialogService : IOpenFileDialogService
    {
        private readonly string _title;
        private readonly string _filter;

        /// <summary>
        /// Инициализирует объект.
        /// </summary>
        /// <param name="title">Заголовок диалогового окна.</param>
        /// <param name="filter">Отображаемый фильтр типов файлов.</param>
        public OpenFileDialogService(string title, string filter)
        {
            // Only null is rejected; an empty title or filter is accepted and passed to the dialog
            // unchanged.
            _title = title ?? throw new ArgumentNullException(nameof(title));
            _filter = filter ?? throw new ArgumentNullException(nameof(filter));
        }

        /// <summary>
        /// Выбирает имя файла.
        /// </summary>
        /// <returns>Имя файла.</returns>
        public string? SelectFileName()
        {
            var dialog = new OpenFileDialog
            {
                Title = _title,
                Filter = _filter
            };

            // ShowDialog returns bool?, so both a cancelled dialog (false) and null give a null
            // result, meaning no file was chosen.
            return dialog.ShowDialog() is true
                ? dialog.FileName
                : null;
        }
    }
}

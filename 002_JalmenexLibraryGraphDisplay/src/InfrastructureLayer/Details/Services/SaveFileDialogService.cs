using System;
using Microsoft.Win32;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Services
{
    /// <summary>
    /// Сервис, обеспечивающий взаимодействие с <see cref="SaveFileDialog"/>.
    /// </summary>
    internal class SaveFileDialogService : ISaveFileDialogService
    {
        private readonly string _title;
        private readonly string _filter;

        /// <summary>
        /// Инициализирует объект.
        /// </summary>
        /// <param name="title">Заголовок диалогового окна.</param>
        /// <param name="filter">Отображаемый фильтр типов файлов.</param>
        public SaveFileDialogService(string title, string filter)
        {
            // Only null is rejected here; empty strings reach the dialog as they are.
            _title = title ?? throw new ArgumentNullException(nameof(title));
            _filter = filter ?? throw new ArgumentNullException(nameof(filter));
        }

        /// <summary>
        /// Выбирает имя файла.
        /// </summary>
        /// <returns>Имя файла.</returns>
        public string? SelectFileName()
        {
            var dialog = new SaveFileDialog
            {
                Title = _title,
                Filter = _filter
            };

            // Anything but an explicit true from ShowDialog, including null, returns null, so
            // callers must treat null as a cancelled save.
            return dialog.ShowDialog() is true
                ? dialog.FileName
                : null;
        }
    }
}

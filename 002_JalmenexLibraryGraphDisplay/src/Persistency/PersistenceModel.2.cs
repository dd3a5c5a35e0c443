using Jalmenex.LibraryGraphDisplay.Persistency.Transitions;
using System;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
    /// <summary>
    /// Описывает представление, используемое при сериализации/десериализации
    /// </summary>
    [Serializable]
    public class PersistenceModel
    {
        /// <summary>
        /// Преобразованная версия файла
        /// </summary>
        public string? Version { get; set; }
        /// <summary>
        /// Тип визуализации
        /// </summary>
        public string? VisualizationType { get; set; }
        /// <summary>
        /// Перечисление групп
        /// </summary>
        public IEnumerable<PersistenceGroup>? Groups { get; set; }
        /// <summary>
        /// Перечисление экранов
        /// </summary>
        public IEnumerable<PersistenceScreen>? Screens { get; set; }
        /// <summary>
        /// Перечисление элементов управления
        /// </summary>
        public IEnumerable<PersistenceControl>? Controls { get; set; }
        /// <summary>
        /// Перечисление привязок кнопок устройств
        /// </summary>
        public IEnumerable<PersistenceDeviceButton>? DeviceButtons { get; set; }
        /// <summary>
        /// Перечисление переходов между экранами
        /// </summary>
        public IEnumerable<PersistenceTransition>? Transitions { get; set; }
        /// <summary>
        /// Перечисление информации об изображениях, задействованных в проекте
        /// </summary>
        public IEnumerable<PersistenceImage>? Images { get; set; }        
        /// <summary>
        /// Темы оформления
        /// </summary>
        public IEnumerable<PersistenceTheme>? Themes { get; set; }     
        /// <summary>
        /// Список последних использованных пользовательских цветов
        /// </summary>
        public IEnumerable<int>? ColorEditorCustomColors { get; set; }
        /// <summary>
        /// Описание проекта
        /// </summary>
        public string? Description { get; set; }
    }
}

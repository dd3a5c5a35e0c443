using System;
using System.Collections.Generic;

namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Графический экран.
    /// </summary>
    public interface IGraphicScreen
    {

        /// <summary>
        /// Идентификатор.
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// Полное имя экрана в дереве экранов (включая группы и подгруппы).
        /// </summary>
        string FullName { get; }

        /// <summary>
        /// Заголовок экрана.
        /// </summary>
        string Title { get; set; }
        
        /// <summary>
        /// Свойства экрана.
        /// </summary>
        IEnumerable<IElementProperty> Properties { get; }
        
        /// <summary>
        /// Визуальные элементы экрана.
        /// </summary>
        IEnumerable<IControl> ControlElements { get; set; }
    }
}

/*
 * Exposes an analog output model's comment for editing, writing each change straight into the
 * model and then calling OnPropertyChanged for Comment.
 */
using System;
using System.Runtime.CompilerServices;
using Jalmenex.InputOutputModule.Models;

namespace Jalmenex.InputOutputModule.Presenters
{
    /// <summary>
    /// Источник данных для <see cref="Displays.AnalogOutputDisplay"/>
    /// </summary>
    internal sealed class AnalogOutputPresenter : MVP.BaseViewModel
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="model">Модель</param>
        public AnalogOutputPresenter(AnalogOutputModel model)
        {
            // A null model is rejected here, so Model is never null afterwards.
            Model = model ?? throw new ArgumentNullException(nameof(model));
        }

        /// <summary>
        /// Модель
        /// </summary>
        public AnalogOutputModel Model { get; }

        /// <summary>
        /// Примечания
        /// </summary>
        public string Comment
        {
            get => Model.Comment;
            set
            {
                Model.Comment = value;
                // Called after the model is updated, so a handler reading Comment gets the new
                // value.
                OnPropertyChanged(() => Comment);
            }
        }
    }
}

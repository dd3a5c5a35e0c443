using System;

namespace Jalmenex.InputOutputModule.Models
{
    /// <summary>
    /// Модель аналогового выхода: only a comment; it gives no device parameters.
    /// </summary>
    [Serializable]
    public sealed class AnalogOutputModel : InputOutputModelBase
    {
        public AnalogOutputModel()
        {
        }

        public AnalogOutputModel(AnalogOutputModelSnapshot snapshot)
        {
            Comment = snapshot.Comment;
        }

        public AnalogOutputModelSnapshot CreateSnapshot() => new(Comment);
    }

    /// <summary>
    /// Снимок модели аналогового выхода
    /// </summary>
    public sealed record AnalogOutputModelSnapshot(string Comment);
}

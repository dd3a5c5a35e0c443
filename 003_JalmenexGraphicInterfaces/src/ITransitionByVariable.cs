namespace Jalmenex.GraphicInterfaces {
    /// <summary>
    /// Переход между графическими экранами по переменной.
    /// </summary>
    public interface ITransitionByVariable : ITransition {
        /// <summary>
        /// Связанная переменная.
        /// </summary>
        IVariable Variable { get; set; }
    }
}

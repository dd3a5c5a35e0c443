namespace Jalmenex.ExternalInterfaces
{
    /// <summary>
    /// Команда по умолчанию
    /// </summary>
    public interface ICommand
    {
        /// <summary>
        /// Runs the command without arguments.
        /// </summary>
        void Execute();
    }

    /// <summary>
    /// Команда с аргументом
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface ICommand<in T>
    {
        /// <summary>
        /// T is contravariant, so a command for a base type can be used where a command for a
        /// derived type is expected.
        /// </summary>
        void Execute(T arg);
    }

    /// <summary>
    /// Команда с двумя аргументами
    /// </summary>
    public interface ICommand<in TArg1, in TArg2>
    {
        /// <summary>
        /// Both argument types are contravariant.
        /// </summary>
        void Execute(TArg1 arg1, TArg2 arg2);
    }
}

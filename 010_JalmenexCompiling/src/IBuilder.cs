using Jalmenex.ProgrammableRelay;

namespace Jalmenex.Compiling
{
	/// <summary>
	/// Определяет методы построения функционального блока.
	/// </summary>
	public interface IBuilder
	{
		/// <summary>
		/// Выполняет построение функционального блока.
		/// </summary>
		/// <param name="program">Код программы для построения.</param>
		/// <param name="container">Контейнер.</param>
		/// <param name="context">Контекст синхронизации.</param>
		void Build(ProgramCode program, ICompiler container, ISynchronizationContext context);
	}
}

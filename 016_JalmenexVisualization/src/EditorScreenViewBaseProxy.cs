namespace Jalmenex.Visualization
{
	/// <summary>
	/// Представляет базовый прокси для открытия Экрана в редакторе.
	/// </summary>
	public abstract class EditorScreenViewBaseProxy
	{
		internal abstract void EditScreen(ScreenDevice screen, IVisualizationFacade visualFacade);
	}
}

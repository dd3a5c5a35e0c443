namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    /// <summary>
    /// Дополнение INotifyPropertyChanged.
    /// Этот интерфейс включает в себя нотифицатор Notify, с необязательным параметром bool, который указывает,
    /// влияет ли обновление какого-то значения на программу (значимо для сохранения введённых значений):
    /// true - влияет - сохраняем.
    /// false - не влияет - не сохраняем.
    /// По умолчанию ставится true, так как большая часть обновлений влияет на работу.
    /// </summary>
    public interface INotifyElementPropertyChanged
    {
        /// <summary>
        /// Pass false when the changed value does not affect the program, so it is not saved. The
        /// default true covers most updates, which do need saving.
        /// </summary>
        void Notify(bool affectsProgram = true);
    }
}

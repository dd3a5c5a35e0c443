namespace Managers
{
    /// <summary>
    /// Обновление коллекции команд
    /// </summary>
    public delegate void UpdateCommandDelegate(CommandCollection collection);
}

namespace Jalmenex.ProgrammableRelay
{
	/// <summary>
	/// Переменная устройства
	/// </summary>
    public sealed class DeviceVariable : BaseVariable
    {
        /// <summary>
        /// Создать экземпляр класса
        /// </summary>
        /// <param name="template">шаблон</param>
        public DeviceVariable(VariableTemplate template)
            : base(template)
        {
        }

        /// <summary>
        /// Создать экземпляр класса с указанным идентификатором переменной
        /// </summary>
        /// <param name="template">шаблон переменной</param>
        /// <param name="id">идентификатор переменной</param>
        public DeviceVariable(VariableTemplate template, int id)
            : base(template, id)
        {
        }
    }
}

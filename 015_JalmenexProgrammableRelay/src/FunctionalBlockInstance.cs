using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Jalmenex.ProgrammableRelay.Properties;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Экземпляр функционального блока
    /// </summary>
    public class FunctionalBlockInstance
    {
        private int instanceId;

        /// <summary>
        /// Идентификатор инстанции блока
        /// </summary>
        public int InstanceId
        {
            get { return instanceId; }
            private set { instanceId = value; }
        }

        public int Instance => InstanceId;

        /// <summary>
        /// Идентификатор инстанции блока без бит блока/устройства
        /// </summary>
        public int InstanceWithoutBits
        {
            // Clears the two highest bits of an instruction-sized word. For a 2-byte instruction
            // the mask is ~(3 << 14), so 0xC005 becomes 0x0005.
            get { return instanceId & ~((3 << ((architecture.InstructionSize * 8) - 2))); }
        }

        private FunctionalBlockTemplate template;

        /// <summary>
        /// Шаблон блока
        /// </summary>
        public FunctionalBlockTemplate Template
        {
            get { return template; }
            private set { template = value; }
        }

        private readonly List<BaseVariable> variables = new List<BaseVariable>();

        private readonly Architecture architecture;

        /// <summary>
        /// Создать экземпляр ФБ
        /// </summary>
        /// <param name="template">шаблон ФБ</param>
        /// <param name="instanceId">ид екземпляра</param>
        /// <param name="architecture">архитектура</param>
        public FunctionalBlockInstance(FunctionalBlockTemplate template, int instanceId, Architecture architecture)
        {
            Template = template;
            InstanceId = instanceId;
            this.architecture = architecture;
            // Variables are created in template order, and that order defines the indexes used by
            // GetVariableByIndex and GetVariableIndexByName.
            foreach (var item in template.Variables)
            {
                BaseVariable variable;
                var arrayItem = item as VariableArrayTemplate;
                if (arrayItem != null)
                {
                    variable = new DeviceArrayVariable(item, arrayItem.Elements.Select(subItem => new ArrayElementVariable(subItem)).ToArray());
                }
                else
                {
                    variable = new DeviceVariable(item);
                }
                variables.Add(variable);
            }
        }

        /// <summary>
        /// Возвращает коллекцию переменных
        /// </summary>
        /// <returns>коллекция переменных</returns>
        public ReadOnlyCollection<BaseVariable> GetVariables()
        {
            return variables.AsReadOnly();
        }

        /// <summary>
        /// Получить текущую переменную в симуляторе по имени
        /// </summary>
        /// <param name="name">имя переменной</param>
        /// <returns>(object) переменной</returns>
        public object GetSimulatorVariableValueByName(string name)
        {
            // Throws if no variable has this name or if more than one does; the comparison ignores
            // case.
            return variables.Single(item => string.Equals(item.Template.Name, name, StringComparison.InvariantCultureIgnoreCase)).ValueSimulator;
        }

        /// <summary>
        /// Установить значение переменной
        /// </summary>
        /// <param name="parameterName">имя переменной</param>
        /// <param name="value">значение</param>
        public void SetValue(string parameterName, object value)
        {
            // Unlike the simulator lookup, an unknown name throws the block's own exception, and
            // if names repeat, the first match is used.
            var variable = variables.FirstOrDefault(item => string.Equals(item.Template.Name, parameterName, StringComparison.OrdinalIgnoreCase));
            if (variable == null)
            {
                throw new FunctionalBlockInstanceException(string.Format(Resources.FbVariableNotDefined, parameterName));
            }

            variable.Value = value;
        }

        /// <summary>
        /// Получить переменную по индексу
        /// </summary>
        /// <param name="index">индекс в коллекции</param>
        /// <returns>переменная устройства</returns>
        public BaseVariable GetVariableByIndex(int index)
        {
            if (index < 0 || index >= variables.Count)
                throw new ArgumentOutOfRangeException("index");
            return variables[index];
        }

        /// <summary>
        /// Найти индекс переменной по имени
        /// </summary>
        /// <param name="variableName">имя переменной</param>
        /// <returns>индекс</returns>
        public int GetVariableIndexByName(string variableName)
        {
            // Returns -1 when no variable has this name.
            return variables.FindIndex(item => string.Equals(item.Template.Name, variableName, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Представление в строковом виде
        /// </summary>
        /// <returns>строка</returns>
        public override string ToString()
        {
            return $"{nameof(FunctionalBlockInstance)} " + $"[{nameof(InstanceId)} = 0x{InstanceId:X}, FB={Template.Id}]";
        }
    }
}

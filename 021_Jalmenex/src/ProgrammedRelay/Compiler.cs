using System;
using System.Collections.Generic;
using System.IO;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.ProgrammedRelay
{
    /// <summary>
    /// Класс для компиляции программы управления из модели в прошиваемый формат.
    /// </summary>
    public class Compiler
    {
        /// <summary>
        /// Архитектура модели управления.
        /// </summary>
        private readonly Architecture architecture;

        /// <summary>
        /// Описание устройства, для которого будет компилироваться программа.
        /// </summary>
        private readonly DeviceDescription deviceDescription;

        /// <summary>
        /// Класс - генератор, который содержит в себе генераторы объектов программы.
        /// </summary>
        private readonly Generator generator;

        /// <summary>
        /// Геренратор объектов программы.
        /// </summary>
        internal Generator Generator
        {
            get { return generator; }
        }

        /// <summary>
        /// Словарь для хранения для каждой переменной программы сетевой переменной.
        /// </summary>
        private readonly Dictionary<Int32, Int32> temporals = new Dictionary<Int32, Int32>();

        /// <summary>
        /// Конструктор компилятора.
        /// </summary>
        /// <param name="generator">Генератор прибора, для которого компилируется программа, уже инициализированный.</param>
        public Compiler(Generator generator)
        {
            // The Generator and the temporals map live as long as this instance and are shared by
            // every network compiled with it.
            this.generator = generator;
            deviceDescription = generator.DeviceDescription;
            architecture = deviceDescription.Architecture;
        }

        /// <summary>
        /// Метод компиляции модели управления в программу и записи её в выходной поток.
        /// </summary>
        /// <param name="networks">Список цепей.</param>
        /// <param name="stream">Выходной поток программы.</param>
        public void Compile(List<Network> networks, Stream stream)
        {
            // Для каждой цепи.
            foreach (Network network in networks)
            {
                // Создаём экземпляр объекта PLC Open Program.
                ProgramCode program = this.generator.CreateProgram();
                // Inputs, outputs and block instances belong to the program's own generator (a
                // composite generator hands programs to its logic generator).
                Generator generator = program.Generator;
                // Сбрасываем режим операции И-ИЛИ.
                Boolean resetAndOr = false;
                // Сбрасываем режим операции.
                ConnectionType resetOperation = ConnectionType.None;

                // Для каждого условия цепи.
                List<Condition> conditions = network.Conditions;
                // Each condition's ConnectionType links it to the next condition, and
                // resetOperation holds the previous condition's link. AND binds tighter than OR: A
                // Or B And C emits A, B, C, AND, OR, i.e. A OR (B AND C). resetAndOr marks an OR
                // postponed until the AND group after it closes.
                for (Int32 i = 0; i < conditions.Count; i++)
                {
                    Condition condition = conditions[i];

                    int id;
                    // Input and output indexes go through the generator. A temporal index maps to
                    // one variable per index via GetVariableId.
                    switch (condition.Source.StorageType)
                    {
                        case StorageType.Input:
                            id = generator.GetInput(condition.Source.Index);
                            break;
                        case StorageType.Output:
                            id = generator.GetOutput(condition.Source.Index);
                            break;
                        case StorageType.Temporal:
                            id = GetVariableId(condition.Source.Index);
                            break;
                        default:
                            throw new CompilerException("В условии можно использовать только " +
                                "входы, выходы и переменные.");
                    }

                    // Загружаяем данные для выполнения условия.
                    program.Load(id);

                    // Если условие инверсное.
                    if (condition.Inverse)
                    {
                        // NOT follows the Load at once, so the inversion covers this one
                        // condition, never a combined result.
                        program.Cmd(FB.NOT);
                    }

                    // Если связь не назначена.
                    if (ConnectionType.None == condition.ConnectionType
                        // Или если операция ИЛИ.
                        || ConnectionType.Or == condition.ConnectionType)
                    {
                        // Если запомнена операция.
                        switch (resetOperation)
                        {
                            case ConnectionType.And:
                                program.Cmd(FB.AND);
                                break;

                            case ConnectionType.Or:
                                program.Cmd(FB.OR);
                                break;
                        }

                        // Сбрасываем режим И-ИЛИ.
                        if (resetAndOr)
                        {
                            program.Cmd(FB.OR);
                            resetAndOr = false;
                        }
                    }
                    // Иначе, если запомнена операция ИЛИ.
                    else if (resetOperation == ConnectionType.Or)
                    {
                        // Устанавливаем режим И-ИЛИ.
                        resetAndOr = true;
                    }
                    // Иначе, если запомнена операция И.
                    else if (resetOperation == ConnectionType.And)
                    {
                        // And after And is emitted at once, folding the new operand into the open
                        // group.
                        program.Cmd(FB.AND);
                    }

                    // The link is recorded only now, so the checks above always see the previous
                    // condition's link.
                    resetOperation = condition.ConnectionType;
                }

                // When the last condition still carries a link, the recorded operation and any
                // postponed OR are emitted here, the same way as inside the loop.
                if (resetOperation != ConnectionType.None)
                {
                    switch (resetOperation)
                    {
                        case ConnectionType.And:
                            program.Cmd(FB.AND);
                            break;

                        case ConnectionType.Or:
                            program.Cmd(FB.OR);
                            break;

                    }

                    // Сбрасываем режим И-ИЛИ.
                    if (resetAndOr)
                    {
                        program.Cmd(FB.OR);
                        resetAndOr = false;
                    }
                }

                // Для каждого действия.
                List<Action> actions = network.Actions;
                // Every action repeats IF and its own block before the store, so each action in a
                // network writes its own destination.
                foreach (Action action in actions)
                {
                    Int32 id;
                    switch (action.Destination.StorageType)
                    {
                        case StorageType.Output:
                            id = generator.GetOutput(action.Destination.Index);
                            break;
                        case StorageType.Temporal:
                            id = GetVariableId(action.Destination.Index);
                            break;
                        default:
                            throw new CompilerException("Объектом действия" +
                                    " может быть только выход или переменная");
                    }

                    // Если сеть выполнила условия.
                    program.Cmd(FB.IF);

                    // Для каждого действия.
                    switch (action.ActionType)
                    {
                        case ActionType.Set:
                            // Устанавливаем выход в 1.
                            program.Cmd(FB.LD);
                            // ORing in the destination's current value keeps it at 1 once set.
                            program.Load(id);
                            program.Cmd(FB.OR);
                            break;

                        case ActionType.Reset:
                            // Устанавливаем выход в 0.
                            program.Cmd(FB.LD);
                            // NOT is emitted before Load(id), so the inversion never applies to
                            // the destination's own value.
                            program.Cmd(FB.NOT);
                            program.Load(id);
                            program.Cmd(FB.AND);
                            break;

                        case ActionType.DelayedOn:
                            FunctionalBlockInstance tonInstance = generator.CreateInstance(FB.TON);
                            // Parameters[0] goes to PT unchanged, unlike Counter below. Parameters
                            // must not be empty.
                            tonInstance.SetValue("PT",
                                action.Parameters[0]);
                            program.Cmd(tonInstance.Instance);
                            break;
                        case ActionType.DelayedOff:
                            FunctionalBlockInstance tofInstance = generator.CreateInstance(FB.TOF);
                            tofInstance.SetValue("PT",
                                action.Parameters[0]);
                            program.Cmd(tofInstance.Instance);
                            break;

                        case ActionType.TemporalOn:
                            FunctionalBlockInstance tpsInstance = generator.CreateInstance(FB.TPS);

                            // Добавляем константу времени задержки таймера.
                            tpsInstance.SetValue("PT",
                                action.Parameters[0]);

                            // Добавляем экземпляр таймера в программу.
                            program.Cmd(tpsInstance.Instance);
                            break;
                        case ActionType.TemporalOff:
                            // This is the same TPS block as TemporalOn. Only the NOT after it
                            // differs.
                            FunctionalBlockInstance tplInstance = generator.CreateInstance(FB.TPS);

                            // Добавляем константу времени задержки таймера.
                            tplInstance.SetValue("PT",
                                action.Parameters[0]);

                            // Добавляем экземпляр таймера в программу.
                            program.Cmd(tplInstance.Instance);

                            // Инвертируем значение для получения отложенного сброса выхода.
                            program.Cmd(FB.NOT);
                            break;
                        case ActionType.Pulse:
                            FunctionalBlockInstance pulseInstance = generator.CreateInstance(FB.PULSE);

                            // Добавляем константы времён задержек генератора.
                            pulseInstance.SetValue("TimeHigh",
                                action.Parameters[0]);
                            // Pulse needs two parameters: index 0 for TimeHigh and index 1 for
                            // TimeLow.
                            pulseInstance.SetValue("TimeLow",
                                action.Parameters[1]);

                            // Добавляем экземпляр генератора в программу.
                            program.Cmd(pulseInstance.Instance);
                            break;
                        case ActionType.Counter:
                            FunctionalBlockInstance ctdInstance = generator.CreateInstance(FB.CTD);

                            Int32 time = action.Parameters[0];
                            // Integer division: 5000 gives 5, 1999 gives 1, and anything under
                            // 1000 gives 0.
                            time /= 1000;

                            // Добавляем константу количество циклов таймера.
                            ctdInstance.SetValue("PV", time);

                            // Добавляем экземпляр счётчика в программу.
                            program.Cmd(ctdInstance.Instance);
                            break;

                        // No block is added, so the IF result is stored into the destination as
                        // is.
                        case ActionType.Store:
                            break;

                        default:
                            throw new CompilerException("Действие не реализовано.");
                    }

                    // Сохраняем результат выполнения условия.
                    program.Store(id);
                }

                // Each network closes its own program with END and Halt before the next network
                // starts a new one.
                program.Cmd(FB.END);
                program.Halt();
            }

            // Build runs once, after all networks, so stream receives the whole output together.
            generator.BuildAll(stream);
        }

        /// <summary>
        /// Получает временную переменная соответствующую значению переменной.
        /// </summary>
        /// <param name="networkVariable">Сетевая переменная.</param>
        /// <returns>Временная переменная</returns>
        private Int32 GetVariableId(Int32 networkVariable)
        {
            // The first use of an index creates a Boolean temporal. Later uses, in any network of
            // this instance, reuse it.
            if (temporals.ContainsKey(networkVariable) == false)
            {
                temporals.Add(networkVariable, generator.CreateVariable(VariableType.Boolean,
                    StorageType.Temporal).Id);
            }
            return temporals[networkVariable];
        }
    }
}

/*
 * Describes function blocks and supplies them from a fixed lookup table. Each
 * FunctionalBlockTemplate pairs an FB id with a display name and, optionally, an array of variable
 * templates. XML attributes map these to "id", "name" and "variables". FunctionalBlocks holds one
 * template per FB value from DROP to PID_REG in a static dictionary, and GetBlock returns the
 * stored instance. Stack, load/store, logic, arithmetic and comparison operations carry an empty
 * name and no variables. Timers, counters, triggers and the two PID blocks carry named resources
 * and per-instance variable layouts. FunctionalBlockInstanceException is a serializable exception
 * type for function block instances.
 */
using Jalmenex.ProgrammableRelay.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// A block template can be built in code through its constructors or filled by XmlSerializer
    /// through the public setters. Clone gives a copy with new variable template objects.
    /// </summary>
    public class FunctionalBlockTemplate : ICloneable

    {
        /// <summary>
        /// This is the block's identifier; in the table below it always equals the dictionary key.
        /// </summary>
        private FB id;

        /// <summary>
        /// The name comes from string resources for blocks that have variables and is empty for
        /// plain operations.
        /// </summary>
        private string name;

        /// <summary>
        /// Either null (the block has no per-instance variables) or an array whose index order is
        /// the block's variable layout.
        /// </summary>
        private VariableTemplate[] variables;

        /// <summary>
        /// XmlSerializer writes Id as the "id" attribute rather than as a child element.
        /// </summary>
        [XmlAttribute("id")]
        public FB Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        /// <summary>
        /// Name is serialized as the "name" attribute.
        /// </summary>
        [XmlAttribute("name")]
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        /// <summary>
        /// The variables are serialized as a "variables" array element, so XmlSerializer can set
        /// them on a template built with the parameterless constructor.
        /// </summary>
        [XmlArray("variables")]
        public VariableTemplate[] Variables
        {
            get { return this.variables; }
            set { this.variables = value; }
        }

        /// <summary>
        /// This is true exactly when the variables array is non-null. An empty array would still
        /// count as requiring an instance, while templates made with the two-argument constructor
        /// never do.
        /// </summary>
        internal bool RequiresInstance => this.variables != null;

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor; such a template starts with
        /// default id, null name and null variables until its properties are set.
        /// </summary>
        public FunctionalBlockTemplate()
        {
        }

        /// <summary>
        /// Leaves the variables null, so the resulting block reports RequiresInstance as false.
        /// </summary>
        public FunctionalBlockTemplate(FB id, string name)
        {
            this.id = id;
            this.name = name;
        }

        public FunctionalBlockTemplate(FB id, string name, IEnumerable<VariableTemplate> parameters)
            : this(id, name)
        {
            // ToArray copies the given sequence into a new array, so later changes to the caller's
            // collection do not affect this template.
            this.variables = parameters.ToArray();
        }

        /// <summary>
        /// Returns the stored array itself, not a copy, typed as a sequence; it is null for blocks
        /// without variables.
        /// </summary>
        internal IEnumerable<VariableTemplate> GetVariables()
        {
            return this.variables;
        }

        /// <summary>
        /// Id and name are copied directly. Each variable template is rebuilt from its name, value
        /// type and storage type, so the clone's array and its elements are new objects, separate
        /// from the table's shared instances.
        /// </summary>
        public object Clone()
        {
            return new FunctionalBlockTemplate(
                this.id,
                this.name,
                this.variables
                    .Select(item => new VariableTemplate(item.Name, item.ValueType, item.StorageType))
                    .ToArray());
        }
    }


    /// <summary>
    /// A read-only catalogue: the table is filled once during static initialization and is only
    /// read afterwards, through GetBlock.
    /// </summary>
    public static class FunctionalBlocks
    {
        /// <summary>
        /// One entry per FB value from DROP through PID_REG, 64 in total; the collection
        /// initializer calls Add, so a repeated key would fail static initialization. In each
        /// array, the trailing // N comments give the variable's index, so inserting or reordering
        /// entries shifts every later index. Unnamed entries use the two-argument VariableTemplate
        /// constructor. PID has 14 variables and PID_REG 34; PID_REG is the only block with Retain
        /// variables, ten floats at indices 23 to 32. TON and TOF share one three-variable layout,
        /// and TP adds a fourth byte.
        /// </summary>
        private static readonly Dictionary<FB, FunctionalBlockTemplate> blocks = new Dictionary<FB, FunctionalBlockTemplate>() // fb id - fb description
        {
            {FB.DROP, new FunctionalBlockTemplate(FB.DROP,string.Empty)}, // 0 - вывести из стека
            {FB.DUP, new FunctionalBlockTemplate(FB.DUP, string.Empty)}, // 1 - дублировать
            {FB.OVER, new FunctionalBlockTemplate(FB.OVER, string.Empty)}, // 2 - переместить
            {FB.SWAP, new FunctionalBlockTemplate(FB.SWAP, string.Empty)}, // 3 - поменять
            {FB.EXTRACT, new FunctionalBlockTemplate(FB.EXTRACT, string.Empty)}, //  4- извлечь значение
            {FB.DECODE32, new FunctionalBlockTemplate(FB.DECODE32,string.Empty)}, // 5 - декодировать
            {FB.CODE32, new FunctionalBlockTemplate(FB.CODE32, string.Empty)}, // 6 - кодировать
            {FB.PUTBIT, new FunctionalBlockTemplate(FB.PUTBIT, string.Empty)}, //7  - вставить бит
            {FB.TO_BIT, new FunctionalBlockTemplate(FB.TO_BIT, string.Empty)}, //8  - к битовому виду
            {FB.FIRST_BIT, new FunctionalBlockTemplate(FB.FIRST_BIT, string.Empty)}, // 9 - первый бит
            {FB.FLOAT_TO_LONG, new FunctionalBlockTemplate(FB.FLOAT_TO_LONG, string.Empty)}, // 10 - бит с плавающей точкой в длинный бит
            {FB.LONG_TO_FLOAT, new FunctionalBlockTemplate(FB.LONG_TO_FLOAT, string.Empty)}, // 11  - длинный бит в бит с плавающей точкой
            {FB.LSHIFT, new FunctionalBlockTemplate(FB.LSHIFT, string.Empty)}, // 12 - битовый сдвиг влево
            {FB.RSHIFT, new FunctionalBlockTemplate(FB.RSHIFT, string.Empty)}, //13  - битовый сдвиг вправо
            {FB.LOAD, new FunctionalBlockTemplate(FB.LOAD, string.Empty)}, // 14 - загрузить значение
            {FB.LOAD_I_EX, new FunctionalBlockTemplate(FB.LOAD_I_EX, string.Empty)}, // 15 - загрузить значение по обратному индексу
            {FB.STORE, new FunctionalBlockTemplate(FB.STORE, string.Empty)}, // 16 - сохранить значение
            {FB.SAVE_I_EX, new FunctionalBlockTemplate(FB.SAVE_I_EX, string.Empty)}, // 17 - сохранить значение по обратному индексу
            {FB.RLOAD, new FunctionalBlockTemplate(FB.RLOAD, string.Empty)}, // 18 - загрузить значение по относительному адресу
            {FB.RSAVE, new FunctionalBlockTemplate(FB.RSAVE, string.Empty)}, // 19 - сохранить значение по относительному адресу
            {FB.LOAD_FB, new FunctionalBlockTemplate(FB.LOAD_FB, string.Empty)}, // 20 - загрузить значение из первого выходного параметра ФБ с исполнением
            {FB.STORE_FB, new FunctionalBlockTemplate(FB.STORE_FB, string.Empty)}, // 21 - сохранить значение в первый входной параметр
            {FB.STACK_LOAD, new FunctionalBlockTemplate(FB.STACK_LOAD, string.Empty)}, // 22- загрузить значение из стека
            {FB.SAVE_CS, new FunctionalBlockTemplate(FB.SAVE_CS, string.Empty)}, // 23 - сохранить значение в локальный стек
            {FB.STACK_TO_STACK, new FunctionalBlockTemplate(FB.STACK_TO_STACK, string.Empty)}, // 24 - перенести значение из одного стека в другой
            {FB.SGET, new FunctionalBlockTemplate(FB.SGET, string.Empty)}, // 25  - загрузить значение из первого выходного параметра ФБ без исполнения
            {FB.SPUT, new FunctionalBlockTemplate(FB.SPUT,string.Empty)}, // 26 - сохранить значение в первый входной параметр ФБ без исполнения
            {FB.MULTIPUSH, new FunctionalBlockTemplate(FB.MULTIPUSH, string.Empty)}, // 27 - штриховой диапазон
            {FB.MULTIDROP, new FunctionalBlockTemplate(FB.MULTIDROP, string.Empty)}, // 28 - сумма штриховых значений
            {FB.AND, new FunctionalBlockTemplate(FB.AND, string.Empty)}, // 29 - логическое И
            {FB.NOT, new FunctionalBlockTemplate(FB.NOT, string.Empty)}, // 30 - логическое НЕ
            {FB.OR, new FunctionalBlockTemplate(FB.OR, string.Empty)}, // 31- логическое ИЛИ
            {FB.XOR, new FunctionalBlockTemplate(FB.XOR, string.Empty)}, // 32 - логическое исключающее ИЛИ
            {FB.ADD, new FunctionalBlockTemplate(FB.ADD, string.Empty)}, // 33 - сложение целых чисел
            {FB.FADD, new FunctionalBlockTemplate(FB.FADD, string.Empty)}, // 34 - сложение вещественных чисел
            {FB.DIV, new FunctionalBlockTemplate(FB.DIV, string.Empty)}, // 35 - деление целых чисел
            {FB.FDIV, new FunctionalBlockTemplate(FB.FDIV, string.Empty)}, // 36 - деление вещественных чисел
            {FB.MOD, new FunctionalBlockTemplate(FB.MOD, string.Empty)}, // 37 - остаток от деления целых чисел
            {FB.MUL, new FunctionalBlockTemplate(FB.MUL, string.Empty)}, // 38 - умножение целых чисел
            {FB.FMUL, new FunctionalBlockTemplate(FB.FMUL, string.Empty)}, // 39 - умножение вещественных чисел
            {FB.SUB, new FunctionalBlockTemplate(FB.SUB, string.Empty)}, // 40 - вычитание целых чисел
            {FB.FSUB, new FunctionalBlockTemplate(FB.FSUB, string.Empty)}, // 41 - вычитание вещественных чисел
            {FB.FPOW, new FunctionalBlockTemplate(FB.FPOW, string.Empty)}, // 42 - степень вещественных чисел
            {FB.FABS, new FunctionalBlockTemplate(FB.FABS, string.Empty)}, // 43 - модуль вещественного числа
            {FB.EQ, new FunctionalBlockTemplate(FB.EQ, string.Empty)}, // 44 - равенство целых чисел
            {FB.FEQ, new FunctionalBlockTemplate(FB.FEQ, string.Empty)}, // 45 - равенство вещественных чисел
            {FB.SEL, new FunctionalBlockTemplate(FB.SEL, string.Empty)}, // 46 - выбор одного из входных параметров ФБ
            {FB.GT, new FunctionalBlockTemplate(FB.GT, string.Empty)}, // 47 - целочисленное сравнение
            {FB.FGT, new FunctionalBlockTemplate(FB.FGT, string.Empty)}, // 48 - вещественное сравнение
            {FB.CALL, new FunctionalBlockTemplate(FB.CALL,string.Empty)}, // 49 - вызвать функцию
            {FB.TON, new FunctionalBlockTemplate(FB.TON, Resources.OnDelayTimer, new []
                {
                    new VariableTemplate("PT", VariableType.Long, StorageType.Constant), // 0
                    new VariableTemplate(VariableType.Byte, StorageType.Temporal), // 1
                    new VariableTemplate("ET", VariableType.Long, StorageType.Temporal), // 2
                })}, // 50 - таймер задержки включения
            {FB.TOF, new FunctionalBlockTemplate(FB.TOF, Resources.OffDelayTimer, new []
                {
                    new VariableTemplate("PT", VariableType.Long, StorageType.Constant), // 0
                    new VariableTemplate(VariableType.Byte, StorageType.Temporal), // 1
                    new VariableTemplate("ET", VariableType.Long, StorageType.Temporal), // 2
                })},  // 51 - таймер задержки выключения
            {FB.TP, new FunctionalBlockTemplate(FB.TP, Resources.TimerString, new []
                {
                    new VariableTemplate("PT", VariableType.Long, StorageType.Constant), // 0
                    new VariableTemplate(VariableType.Byte, StorageType.Temporal), // 1
                    new VariableTemplate("ET", VariableType.Long, StorageType.Temporal), // 2
                    new VariableTemplate(VariableType.Byte, StorageType.Temporal), // 3
                })}, // 52 - формирователь импульса
            {FB.CTU, new FunctionalBlockTemplate(FB.CTU, Resources.IncrementCounter, new []
                {
                    new VariableTemplate("PV", VariableType.Long, StorageType.Constant), // 0
                    new VariableTemplate(VariableType.Byte, StorageType.Temporal), // 1
                    new VariableTemplate(VariableType.UInt, StorageType.Temporal), // 2
                })}, // 53 - инкрементный счетчик
            {FB.CTN, new FunctionalBlockTemplate(FB.CTN, Resources.UpDownCounter, new []
                {
                    new VariableTemplate(VariableType.Byte, StorageType.Temporal), // 0
                    new VariableTemplate(VariableType.Byte, StorageType.Temporal), // 1
                    new VariableTemplate(VariableType.UInt, StorageType.Temporal), // 2
                    new VariableTemplate("RV", VariableType.UInt, StorageType.Constant), // 3
                })}, // 54 - реверсивный счетчик
            {FB.BLINK, new FunctionalBlockTemplate(FB.BLINK, Resources.ImpulseGenerator, new []
                {
                    new VariableTemplate("TimeLow", VariableType.Long, StorageType.Constant), // 0
                    new VariableTemplate("TimeHigh", VariableType.Long, StorageType.Constant), // 1
                    new VariableTemplate("ET", VariableType.Long, StorageType.Temporal), // 2
                    new VariableTemplate(VariableType.Byte, StorageType.Temporal), // 3
                })}, // 55 - генератор импульсов
            {FB.RS, new FunctionalBlockTemplate(FB.RS, Resources.RsTrigger, new []
                {
                    new VariableTemplate("RESET1", VariableType.Byte, StorageType.Temporal), // 0
                    new VariableTemplate("Q1", VariableType.Byte, StorageType.Temporal), // 1
                })}, // 56 - rs-триггер
            {FB.SR, new FunctionalBlockTemplate(FB.SR, Resources.SrTrigger, new []
                {
                    new VariableTemplate("SET1", VariableType.Byte, StorageType.Temporal), // 0
                    new VariableTemplate("Q1", VariableType.Byte, StorageType.Temporal), // 1
                })}, // 57 - sr-триггер
            {FB.RTRIG, new FunctionalBlockTemplate(FB.RTRIG, Resources.FrontDetector, new []
                {
                    new VariableTemplate(VariableType.Byte, StorageType.Temporal), // 0
                })}, // 58 - детектор переднего фронта
            {FB.FTRIG, new FunctionalBlockTemplate(FB.FTRIG, Resources.BackDetector, new []
                {
                    new VariableTemplate(VariableType.Byte, StorageType.Temporal), // 0
                })}, // 59 - детектор заднего фронта
            {FB.DTRIG, new FunctionalBlockTemplate(FB.DTRIG, Resources.DTrigger, new []
                {
                    new VariableTemplate(VariableType.Byte, StorageType.Temporal), // 0
                    new VariableTemplate(VariableType.Byte, StorageType.Temporal), // 1
                })}, // 60 - D-триггер
            {FB.PERIOD_MASK_TIMER, new FunctionalBlockTemplate(FB.PERIOD_MASK_TIMER, string.Empty)}, // 61- таймер масочного периода
            {FB.PID, new FunctionalBlockTemplate(FB.PID, Resources.PidString, new []
                {
                    new VariableTemplate("Mode", VariableType.Byte, StorageType.Constant), // 0
                    new VariableTemplate("Tune", VariableType.Boolean, StorageType.Constant), // 1
                    new VariableTemplate("Done", VariableType.Boolean, StorageType.Temporal), // 2
                    new VariableTemplate("XP", VariableType.Float, StorageType.Constant), // 3
                    new VariableTemplate("Ti", VariableType.Float, StorageType.Constant), // 4
                    new VariableTemplate("Td", VariableType.Float, StorageType.Constant), // 5
                    new VariableTemplate("power_def", VariableType.Float, StorageType.Constant), // 6
                    new VariableTemplate("Pmax", VariableType.Float, StorageType.Constant), // 7
                    new VariableTemplate("Pmin", VariableType.Float, StorageType.Constant), // 8
                    new VariableTemplate("Xn", VariableType.Float, StorageType.Constant), // 9
                    new VariableTemplate("XP_new", VariableType.Float, StorageType.Temporal), // 10
                    new VariableTemplate("Ti_new", VariableType.Float, StorageType.Temporal), // 11
                    new VariableTemplate("Td_new", VariableType.Float, StorageType.Temporal), // 12
                    new VariableTemplate("instance", VariableType.Long, StorageType.Constant) // 13
                })}, // 62 - пид
            {FB.PID_REG, new FunctionalBlockTemplate(FB.PID_REG, Resources.PidString, new []
                {
                    new VariableTemplate("Mode", VariableType.Boolean, StorageType.Constant), // 0
                    new VariableTemplate("Tune", VariableType.Boolean, StorageType.Constant), // 1
                    new VariableTemplate("Done", VariableType.Boolean, StorageType.Temporal), // 2
                    new VariableTemplate("KP", VariableType.Float, StorageType.Constant), // 3
                    new VariableTemplate("Ti", VariableType.Float, StorageType.Constant), // 4
                    new VariableTemplate("Td", VariableType.Float, StorageType.Constant), // 5
                    new VariableTemplate("power_def", VariableType.Float, StorageType.Constant), // 6
                    new VariableTemplate("Pmax", VariableType.Float, StorageType.Constant), // 7
                    new VariableTemplate("Pmin", VariableType.Float, StorageType.Constant), // 8
                    new VariableTemplate("Xn", VariableType.Float, StorageType.Constant), // 9
                    new VariableTemplate("KP_new", VariableType.Float, StorageType.Temporal), // 10
                    new VariableTemplate("Ti_new", VariableType.Float, StorageType.Temporal), // 11
                    new VariableTemplate("Td_new", VariableType.Float, StorageType.Temporal), // 12
                    new VariableTemplate("OEtype", VariableType.Boolean, StorageType.Temporal), // 13
                    new VariableTemplate("Tsm", VariableType.Float, StorageType.Constant), // 14
                    new VariableTemplate("Timp", VariableType.Float, StorageType.Constant), // 15
                    new VariableTemplate("Yluft", VariableType.Float, StorageType.Constant), // 16
                    new VariableTemplate("PorogSP", VariableType.Float, StorageType.Constant), // 17
                    new VariableTemplate("manual_Mode", VariableType.Boolean, StorageType.Constant), // 18
                    new VariableTemplate("cmd_more", VariableType.Boolean, StorageType.Constant), // 19
                    new VariableTemplate("cmd_less", VariableType.Boolean, StorageType.Constant), // 20
                    new VariableTemplate("more", VariableType.Boolean, StorageType.Temporal), // 21
                    new VariableTemplate("less", VariableType.Boolean, StorageType.Temporal), // 22
                    new VariableTemplate("PV_0", VariableType.Float, StorageType.Retain), // 23
                    new VariableTemplate("PV_1", VariableType.Float, StorageType.Retain), // 24
                    new VariableTemplate("PV_2", VariableType.Float, StorageType.Retain), // 25
                    new VariableTemplate("PMEAN_0", VariableType.Float, StorageType.Retain), // 26
                    new VariableTemplate("PMEAN_1", VariableType.Float, StorageType.Retain), // 27
                    new VariableTemplate("PMEAN_2", VariableType.Float, StorageType.Retain), // 28
                    new VariableTemplate("TA_1", VariableType.Float, StorageType.Retain), // 29
                    new VariableTemplate("EN", VariableType.Float, StorageType.Retain), // 30
                    new VariableTemplate("Kob", VariableType.Float, StorageType.Retain), // 31
                    new VariableTemplate("PV0", VariableType.Float, StorageType.Retain), // 32
                    new VariableTemplate("instance", VariableType.Long, StorageType.Constant), // 33
                })} // 63 - пид регулятор
        };

        /// <summary>
        /// Метод для получения функционального блока
        /// </summary>
        /// <param name="id">Идентификатор функционального блока</param>
        /// <returns>Функциональный блок</returns>
        public static FunctionalBlockTemplate GetBlock(FB id)
        {
            // TryGetValue avoids a KeyNotFoundException, so an FB value with no table entry gives
            // null instead of throwing.
            if (!blocks.TryGetValue(id, out var block))
            {
                return null;
            }

            // This is the shared table instance, not a copy, so any change made through it is seen
            // by every later GetBlock call for the same id.
            return block;
        }
    }

    /// <summary>
    /// Marked Serializable and given the four standard exception constructors, so it behaves like
    /// its ProgrammableRelayException base.
    /// </summary>
    [Serializable]
    public class FunctionalBlockInstanceException : ProgrammableRelayException
    {
        /// <summary>
        /// Leaves the message to the base class's default.
        /// </summary>
        public FunctionalBlockInstanceException()
        {
        }

        public FunctionalBlockInstanceException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Keeps the causing exception as InnerException.
        /// </summary>
        public FunctionalBlockInstanceException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// This is the deserialization constructor used by ISerializable-based serialization, which
        /// requires it on a Serializable exception; it passes the stored data to the base class
        /// unchanged.
        /// </summary>
        protected FunctionalBlockInstanceException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}

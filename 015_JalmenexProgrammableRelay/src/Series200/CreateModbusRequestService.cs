using System;
using System.Collections.Generic;
using System.Linq;

using Jalmenex.ProgrammableRelay.LowLevelStructures.MasterModbusStructures;

namespace Jalmenex.ProgrammableRelay.Series200
{
    /// <summary>
    /// Формирует модели запросов модбас
    /// </summary>
    public sealed class CreateModbusRequestService
    {
        /// <summary>
        /// Создает однотипные запросы.
        /// Переменные должны быть отфильтрованы по типу функций, относятся к одному регистру и размеру данных.
        /// Одна переменная соответствует одному запросу.
        /// </summary>
        /// <param name="variables">Коллекция переменных с описанием условий формирования запроса</param>
        /// <param name="managerVariables">Коллекция описаний переменных верхнего уровня</param>
        /// <param name="managerGlobalVariables">Коллекция глобальных переменных</param>
        /// <returns>Коллекция запросов на чтение переменных</returns>
        internal IEnumerable<ModbusRequestInfo>
            CreateRequests( IEnumerable<IModbusVariableInfo> variables, 
                            IVariableSource managerVariables, 
                            GlobalVariableDictionary managerGlobalVariables)
        {
            // Only variables the manager reports as used get a request; each surviving variable
            // becomes exactly one request, so an empty or fully unused input yields an empty
            // sequence.
            return variables.Where(item => managerVariables.IsUsed(item.VariableId))
                            .Select(item => ModbusRequestInfo.FromVariable(item, managerGlobalVariables));
        }

        /// <summary>
        /// Создает запросы групп переменных.
        /// Формирует группы исходя из типов функций, существующих в коллекции, расположении регистров и положении битов в регистрах.
        /// Запросы на запись создаются в следующих случаях:
        /// 1) Переменная записывается по изменению
        /// 2) Указан запускающий дескриптор записи
        /// 
        /// Группа составляется так, чтобы выполнялось условие:
        /// диапазон регистров переменных идет последовательно: предыдущий + его размер = текущий.
        /// </summary>
        /// <param name="variables">Коллекция переменных</param>
        /// <param name="maxRegisterCount">Максимальное количество регистров за 1 запрос</param>
        /// <param name="managerVariables">Коллекция описаний переменных верхнего уровня</param>
        /// <param name="managerGlobalVariables">Коллекция глобальных переменных</param>
        /// <param name="protocol">Тип протокола</param>
        /// <returns>Коллекция объектов запросов групп</returns>
        internal IEnumerable<ModbusRequestInfo>
            CreateGroupRequests(IEnumerable<IModbusVariableInfo> variables,
                                ushort maxRegisterCount,
                                IVariableSource managerVariables,
                                GlobalVariableDictionary managerGlobalVariables,
                                ModbusDefinitions.Rs485Protocol protocol)
        {
            // Unused variables are dropped before ordering so the sequence numbers below stay
            // contiguous across the variables that will actually be requested.
            var filteredSortedVariables =
                variables.Where(v => managerVariables.IsUsed(v.VariableId)).ToList();

            // One generator is shared by the read and write lists so a variable present in both
            // keeps a single sequence number.
            var orderGenerator = new VariableOrderGenerator();

            // Reads must be created before writes: write ordering reuses the sequence numbers
            // already given to read variables.
            var readVars = CreateReadVariables();
            var writeVars = CreateWriteVariables();

            // With neither reads nor writes there is no group, so no builder is created and
            // nothing is returned.
            if (readVars.Count == 0 && writeVars.Count == 0)
            {
                return Enumerable.Empty<ModbusRequestInfo>();
            }

            // The protocol picks the per-function register ceiling; every value other than Rtu
            // falls back to the ASCII limits.
            var builder = new ModbusRequestGroupBuilder(maxRegisterCount, 
                                                        protocol == ModbusDefinitions.Rs485Protocol.Rtu
                                                            ? new ModbusRegisterLimitByRtuProtocol()
                                                            : new ModbusRegisterLimitByAsciiProtocol());
            var requestGroups = new List<ModbusRequestGroup>();
            // Read groups are built before write groups so requestGroups holds reads first, which
            // merging relies on when pairing them.
            ProcessReadVariables();
            ProcessWriteVariables();

            return MergeRequestGroups().Select(group => ModbusRequestInfo.FromGroup(group, managerGlobalVariables));

            List<ModbusOrderedVariable> CreateReadVariables()
            {
                // Sorting by function, register and bit makes neighbours in the list candidates
                // for one contiguous request; each gets the next sequence number, e.g. 1, 2, 3.
                return filteredSortedVariables.Where(v => v.GetReadFunction() != (byte)Rs485ReadFunction.No)
                                              .OrderBy(v => v.GetReadFunction())
                                              .ThenBy(v => v.GetRegisterNumber())
                                              .ThenBy(v => v.Bit)
                                              .Select(item => new ModbusOrderedVariable(item, orderGenerator.GetNextOrderNumber()))
                                              .ToList();
            }

            List<ModbusOrderedVariable> CreateWriteVariables()
            {
                // A variable is written only if it is written on change or has a start-writing
                // descriptor; otherwise it is read-only here.
                return filteredSortedVariables.Where(v => v.GetWriteFunction() != (byte)Rs485WriteFunction.No && 
                                                          (v.WritedVariableToChanged || v.StartWritingVariableDescriptor != null))
                                              .OrderBy(v => v.GetWriteFunction())
                                              .ThenBy(v => v.GetRegisterNumber())
                                              .ThenBy(v => v.Bit)
                                              .Select(item => new ModbusOrderedVariable(item, GetCreatedReadVar(item)))
                                              .ToList();
            }

            // A write variable that is also read keeps its read sequence number; one that is
            // write-only draws a fresh number after all read numbers.
            uint GetCreatedReadVar(IModbusVariableInfo variableInfo)
            {
                var createdReadVariable = readVars.FirstOrDefault(item => item.VariableInfo.VariableId == variableInfo.VariableId);
                // The struct default has a null VariableInfo, which is how "not found" is
                // detected.
                return createdReadVariable.VariableInfo != null
                    ? createdReadVariable.Order
                    : orderGenerator.GetNextOrderNumber();
            }

            void ProcessReadVariables()
            {
                if (readVars.Count == 0)
                {
                    return;
                }

                builder.SetReadMode();

                AddVariablesToRequestGroup(readVars);
            }

            void ProcessWriteVariables()
            {
                if (writeVars.Count == 0)
                {
                    return;
                }

                builder.SetWriteMode();

                AddVariablesToRequestGroup(writeVars);
            }

            void AddVariablesToRequestGroup(List<ModbusOrderedVariable> vars)
            {
                // A default struct with null VariableInfo marks "no previous variable", so the
                // first item never counts as a jump.
                var previousVariable = new ModbusOrderedVariable();

                foreach (var variable in vars)
                {
                    // A new group starts when the builder refuses the variable or the sequence
                    // numbers are not consecutive, e.g. 4 after 2.
                    if (!builder.CanAddVariable(variable.VariableInfo) || IsJumpOverRegisters(previousVariable, variable))
                    {
                        requestGroups.Add(builder.Build());
                        builder.Clear();
                    }

                    builder.AddVariable(variable.VariableInfo);

                    previousVariable = variable;
                }

                // The last open group is flushed here; vars is never empty at this point because
                // the callers return early on empty lists.
                requestGroups.Add(builder.Build());

                builder.Clear();
            }

            IEnumerable<ModbusRequestGroup> MergeRequestGroups()
            {
                // Read and write groups sharing the same first variable and variable count
                // describe the same register range and can become one request.
                if (requestGroups.Count == 0)
                {
                    return Enumerable.Empty<ModbusRequestGroup>();
                }

                // Группируем по идентификатору первой переменной и кол-ву переменных в группе.
                return requestGroups
                    .GroupBy(g => (g.FirstVariable.VariableId, g.VariableIds.Count))
                    .SelectMany(group => MergeGroupIfPossible(group.ToList()));
            }
        }

        #region Определение запросов на чтение и запись

        /// <summary>
        /// Sequence numbers, not registers, detect a jump: two variables adjacent in sorted order
        /// can still be separated by a filtered-out variable.
        /// </summary>
        private static bool IsJumpOverRegisters(ModbusOrderedVariable previousVariable, ModbusOrderedVariable variable)
        {
            if (previousVariable.VariableInfo == null) return false;

            // For write variables reusing read numbers, a skipped read variable leaves a gap such
            // as 3 after 1, which forces a new group.
            return variable.Order != previousVariable.Order + 1;
        }

        #endregion

        /// <summary>
        /// Пробует смержить группы в один запрос
        /// </summary>
        /// <param name="items">Группы с одинаковой первой переменной и кол-вом переменных</param>
        internal static IEnumerable<ModbusRequestGroup> MergeGroupIfPossible(List<ModbusRequestGroup> items)
        {
            // Only exactly two groups are merged; one or three or more come back unchanged. With
            // two, one must have a read function and the other a write function, or First throws.
            if (items.Count != 2) return items;

            return new[] 
            {
                CreateMergedGroup(items.First(g => g.ReadFunction != (byte)Rs485ReadFunction.No), 
                                  items.First(g => g.WriteFunction != (byte)Rs485WriteFunction.No))
            };
        }

        /// <summary>
        /// Создает группу запросов на чтение и запись для объединения в 1 запрос.
        /// </summary>
        /// <param name="read">Группа на чтение</param>
        /// <param name="write">Группа на запись</param>
        /// <returns>Готовый обединенный запрос</returns>
        internal static ModbusRequestGroup CreateMergedGroup(ModbusRequestGroup read, ModbusRequestGroup write)
        {
            // The read group provides the variable list and reading descriptor, the write group
            // the writing descriptor, write-on-change flag and write function.
            return new ModbusRequestGroup(
                firstVariable: read.FirstVariable,
                variableIds: read.VariableIds,
                startReadingVariableDescriptor: read.StartReadingVariableDescriptor,
                startWritingVariableDescriptor: write.StartWritingVariableDescriptor,
                writedVariableToChanged: write.WritedVariableToChanged,
                readFunction: read.ReadFunction,
                writeFunction: write.WriteFunction);
        }

        /// <summary>
        /// Pairs a variable with its sequence number; the default value has a null VariableInfo and
        /// is used as an empty marker.
        /// </summary>
        private readonly struct ModbusOrderedVariable
        {
            public ModbusOrderedVariable(IModbusVariableInfo variableInfo, uint order)
            {
                VariableInfo = variableInfo;
                Order = order;
            }

            public IModbusVariableInfo VariableInfo { get; }
            public uint Order { get; }
        }

        /// <summary>
        /// Numbers start at 1, so 0 never appears as a real sequence number.
        /// </summary>
        private class VariableOrderGenerator
        {
            private uint _nextNumber;
            public uint GetNextOrderNumber() => ++_nextNumber;
        }
    }
}

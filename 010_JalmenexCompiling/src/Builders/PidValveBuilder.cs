/*
 * Builds a PID valve functional block for a program and adds it to the program's code. The block
 * instance is reused or created per builder contract, and its parameters are copied from that
 * contract. RAM is reserved on the root composite generator. A deferred allocation callback fills
 * in the block's "instance" address later, once RAM is actually laid out.
 */
#region Using Directives

using System;
using System.Collections.Generic;

using Jalmenex.General;
using Jalmenex.ProgrammableRelay;
using Jalmenex.Compiling.Properties;

#endregion Using Directives

namespace Jalmenex.Compiling.Builders
{
    public static class PidValveBuilder
    {
        #region Методы

        internal static object Build(ProgramCode program, IBuilderContract ibc)
        {
            Generator rootGenerator = program.Generator.GetRootGenerator();
            //Нельзя компилировать, к примеру, в первой доп. программе
            CompositeGenerator programGenerator = rootGenerator as CompositeGenerator;
            // Building fails with a GeneratorException when the root generator is not a
            // CompositeGenerator.
            if (programGenerator == null)
            {
                throw new GeneratorException(Resources.PidCanNotUseString);
            }
            BaseMemoryManager managerRam = programGenerator.GetManagerRam();
            // Returns the instance already cached for this contract if there is one, so repeated
            // builds for the same contract set values on the same object.
            FunctionalBlockInstance pid = CreateAlternateBlock(program, false, ibc);
            // The same size is used both to reserve and to allocate, so the two steps stay
            // consistent.
            Int32 size = Native.GetPidValveInstanceSize();
            //Устанавливаем свойства
            pid.SetValue("mode", ibc.GetValueToBuilder("mode", program));
            pid.SetValue("KP", ibc.GetValueToBuilder("KP", program));
            pid.SetValue("Ti", ibc.GetValueToBuilder("Ti", program));
            pid.SetValue("Td", ibc.GetValueToBuilder("Td", program));
            pid.SetValue("PorogSP", ibc.GetValueToBuilder("PorogSP", program));
            pid.SetValue("OEtype", ibc.GetValueToBuilder("OEtype", program));
            pid.SetValue("power_def", ibc.GetValueToBuilder("power_def", program));
            pid.SetValue("Pmax", ibc.GetValueToBuilder("Pmax", program));
            pid.SetValue("Pmin", ibc.GetValueToBuilder("Pmin", program));
            pid.SetValue("Tsm", ibc.GetValueToBuilder("Tsm", program));
            pid.SetValue("Timp", ibc.GetValueToBuilder("Timp", program));
            pid.SetValue("Yluft", ibc.GetValueToBuilder("Yluft", program));
            pid.SetValue("Pv0", ibc.GetValueToBuilder("Pv0", program));
            //Резервируем память на программном генераторе
            programGenerator.ReserveMemoryBlockWithAlignment(StorageType.Ram, size);
            // Runs later during RAM layout. It allocates the block, stores its packed address as
            // "instance", and returns the next aligned address after the block so the manager can
            // chain further allocations.
            managerRam.AddFuncAllocateRam(address =>
                {
                    MemoryBlock block = programGenerator.AllocateMemoryBlock(size, StorageType.Ram);
                    pid.SetValue("instance", managerRam.PackVariableAddress(block.Address));
                    return managerRam.GetNextAlignedAddress(address, block.Size);
                });
            //Осталось только добавить блок в программу
            program.AddFunctionalBlockToCode(pid);
            return pid;
        }

        public static FunctionalBlockInstance CreateAlternateBlock(ProgramCode program, Boolean isShareData, IBuilderContract ibc)
        {
            FunctionalBlockInstance pid;
            // Instances are cached per contract object.
            if (!program.ListBlockInstance.TryGetValue(ibc, out pid))//Если не был создан
            {
                // Storage types are matched to template variables by position, so the list needs
                // at least as many entries as there are variables.
                var storages = (IList<StorageType>)ibc.GetValueToBuilder("Storages", program);
                // Cloning keeps the storage types set below from changing the shared template.
                FunctionalBlockTemplate template = (FunctionalBlockTemplate)FunctionalBlocks.GetBlock(FB.PidValve).Clone();
                VariableTemplate[] variables = template.Variables;
                for (int i = 0; i < variables.Length; i++)
                {
                    variables[i].StorageType = storages[i];
                }
                pid = program.Generator.CreateInstance(template);
                program.ListBlockInstance[ibc] = pid;
            }
            return pid;
        }

        #endregion Методы
    }
}

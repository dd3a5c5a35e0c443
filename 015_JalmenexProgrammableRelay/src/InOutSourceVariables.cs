/*
 * Produces the device variables for a device's inputs and outputs, drawing a fresh ID from a
 * shared UniqueIdManager for each variable. The default source creates variables by count, Boolean
 * discretes first and then Float analogs. The optimized source creates one variable per input or
 * output description, ordered by type size, and also lays out extension-module variables at byte
 * offsets. All producers are lazy, so IDs are taken when a sequence is enumerated, and enumerating
 * it again takes new IDs. Empty is a placeholder whose main producers throw.
 */
using System.Collections.Generic;
using System.Linq;
using Jalmenex.ProgrammableRelay.Interfaces;
using Jalmenex.ProgrammableRelay.Properties;
using Jalmenex.ProgrammableRelay.ContainersVer2.InputOutputDescriptions;

namespace Jalmenex.ProgrammableRelay
{
    public abstract class InOutSourceVariables
    {
        protected readonly DeviceDescription _description;
        protected readonly UniqueIdManager _managerId;

        #region Static variable

        /// <summary>
        /// Created on the first access of Empty and reused afterwards.
        /// </summary>
        private static InOutSourceVariables _empty;
        public static InOutSourceVariables Empty => _empty ?? (_empty = new EmptySource());

        #endregion

        /// <summary>
        /// Leaves the description and ID manager null; EmptySource uses this constructor and never
        /// reads them.
        /// </summary>
        protected InOutSourceVariables()
        {

        }

        protected InOutSourceVariables(DeviceDescription description, UniqueIdManager managerId)
        {
            _description = description;
            _managerId = managerId;
        }

        /// <summary>
        /// The base version yields nothing, and sources that do not override it, including
        /// EmptySource, inherit that.
        /// </summary>
        public virtual IEnumerable<BaseVariable> CreateDeviceExtensionInputVariables(IEnumerable<(DeviceDescription ModuleDescription, IDeviceModuleInfo ModuleInfo)> moduleDescriptions)
        {
            yield break;
        }

        public virtual IEnumerable<BaseVariable> CreateDeviceExtensionOutputVariables(IEnumerable<(DeviceDescription ModuleDescription, IDeviceModuleInfo ModuleInfo)> moduleDescriptions)
        {
            yield break;
        }

        public abstract IEnumerable<BaseVariable> CreateVariablesByInputDescriptions();
        public abstract IEnumerable<BaseVariable> CreateVariablesByOutputDescriptions();
    }

    public sealed class InOutVariablesDefaultSource : InOutSourceVariables
    {
        public InOutVariablesDefaultSource(DeviceDescription description, UniqueIdManager managerId)
            : base(description, managerId)
        {
        }

        #region Overrides of InOutSourceVariables

        public override IEnumerable<BaseVariable> CreateVariablesByInputDescriptions()
        {
            // The counts are read again on each iteration. A device with 2 discrete and 3 analog
            // inputs yields 2 Boolean and then 3 Float input variables.
            for (var i = 0; i < _description.GetDiscreteInputCount(); ++i)
            {
                yield return new DeviceVariable(
                    new VariableTemplate(VariableType.Boolean, StorageType.Input),
                    _managerId.GetNextId());
            }

            for (var i = 0; i < _description.GetAnalogInputCount(); ++i)
            {
                yield return new DeviceVariable(
                    new VariableTemplate(VariableType.Float, StorageType.Input),
                    _managerId.GetNextId());
            }
        }

        public override IEnumerable<BaseVariable> CreateVariablesByOutputDescriptions()
        {
            for (var i = 0; i < _description.GetDiscreteOutputCount(); ++i)
            {
                yield return new DeviceVariable(
                    new VariableTemplate(VariableType.Boolean, StorageType.Output),
                    _managerId.GetNextId());
            }

            for (var i = 0; i < _description.GetAnalogOutputCount(); ++i)
            {
                yield return new DeviceVariable(
                    new VariableTemplate(VariableType.Float, StorageType.Output),
                    _managerId.GetNextId());
            }
        }
        #endregion
    }

    public sealed class InOutVariablesOptimizedSource : InOutSourceVariables
    {
        public InOutVariablesOptimizedSource(DeviceDescription description, UniqueIdManager managerId)
            :base(description, managerId)
        {

        }

        #region Overrides of InOutSourceVariables

        public override IEnumerable<BaseVariable> CreateVariablesByInputDescriptions()
        {
            // Larger types come first. OrderByDescending keeps equal sizes stable and ThenBy
            // orders them by VariableIndex, and each variable takes the description's
            // RealVariableType and Title.
            return _description.InputDescriptions
                               .OrderByDescending(item => Architecture.SizeOf(item.RealVariableType))
                               .ThenBy(item => item.VariableIndex)
                               .Select(item => CreateVariable(item.RealVariableType, StorageType.Input, _managerId.GetNextId(), item.Title));
        }

        public override IEnumerable<BaseVariable> CreateDeviceExtensionInputVariables(IEnumerable<(DeviceDescription ModuleDescription, IDeviceModuleInfo ModuleInfo)> moduleDescriptions)
        {
            // Offsets restart at 0 for each module, with analog Floats first and then discrete
            // Booleans. For example, 2 analog and 3 discrete inputs give offsets 0, F, 2F, 2F+B
            // and 2F+2B, where F and B are the sizes Architecture.SizeOf reports.
            foreach (var (moduleDescription, moduleInfo) in moduleDescriptions)
            {
                var offset = 0;

                var floatSize = Architecture.SizeOf(VariableType.Float);

                for (var i = 0; i < moduleDescription.GetAnalogInputCount(); ++i)
                {
                    yield return new DeviceModuleVariable(moduleInfo, new VariableTemplate(VariableType.Float, StorageType.Input), 
                        _managerId.GetNextId(), offset, VariableInputOutputType.Input);
                    offset += floatSize;
                }

                var byteSize = Architecture.SizeOf(VariableType.Boolean);

                for (var i = 0; i < moduleDescription.GetDiscreteInputCount(); ++i)
                {
                    yield return new DeviceModuleVariable(moduleInfo, new VariableTemplate(VariableType.Boolean, StorageType.Input), 
                        _managerId.GetNextId(), offset, VariableInputOutputType.Input);
                    offset += byteSize;
                }
            }
        }

        public override IEnumerable<BaseVariable> CreateVariablesByOutputDescriptions()
        {
            return _description.OutputDescriptions
                .OrderByDescending(item => Architecture.SizeOf(item.RealVariableType))
                .ThenBy(item => item.VariableIndex)
                .Select(item => CreateVariable(item.RealVariableType, StorageType.Output, _managerId.GetNextId(), item.Title));
        }

        #endregion

        /// <summary>
        /// Mirrors the input layout for outputs, including the per-module offset restart and the
        /// Float-before-Boolean order.
        /// </summary>
        public override IEnumerable<BaseVariable> CreateDeviceExtensionOutputVariables(IEnumerable<(DeviceDescription ModuleDescription, IDeviceModuleInfo ModuleInfo)> moduleDescriptions)
        {
            foreach (var (moduleDescription, moduleInfo) in moduleDescriptions)
            {
                var offset = 0;

                var floatSize = Architecture.SizeOf(VariableType.Float);

                for (var i = 0; i < moduleDescription.GetAnalogOutputCount(); ++i)
                {
                    yield return new DeviceModuleVariable(moduleInfo, new VariableTemplate(VariableType.Float, StorageType.Output), 
                        _managerId.GetNextId(), offset, VariableInputOutputType.Output);
                    offset += floatSize;
                }

                var byteSize = Architecture.SizeOf(VariableType.Boolean);

                for (var i = 0; i < moduleDescription.GetDiscreteOutputCount(); ++i)
                {
                    yield return new DeviceModuleVariable(moduleInfo, new VariableTemplate(VariableType.Boolean, StorageType.Output), 
                        _managerId.GetNextId(), offset, VariableInputOutputType.Output);
                    offset += byteSize;
                }
            }
        }

        #region Private Service Methods

        /// <summary>
        /// The title goes into the template; the default source uses the template constructor
        /// without one.
        /// </summary>
        private static BaseVariable CreateVariable(VariableType variableType, StorageType storageType, int id, string title = null)
        {
            return new DeviceVariable(new VariableTemplate(title, variableType, storageType), id);
        }
        #endregion
    }

    /// <summary>
    /// Only the two main producers are overridden, and both throw; the extension producers still
    /// yield nothing.
    /// </summary>
    internal sealed class EmptySource : InOutSourceVariables
    {
        #region Overrides of InOutSourceVariables

        public override IEnumerable<BaseVariable> CreateVariablesByInputDescriptions()
        {
            throw new System.NotImplementedException(Resources.String35);
        }

        public override IEnumerable<BaseVariable> CreateVariablesByOutputDescriptions()
        {
            throw new System.NotImplementedException(Resources.String35);
        }

        #endregion
    }
}

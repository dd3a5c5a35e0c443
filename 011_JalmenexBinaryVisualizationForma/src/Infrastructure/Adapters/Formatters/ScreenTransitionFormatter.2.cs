/*
 * Formats one transition-by-variable as a leaf FormatObject of type 23 with three attributes: an
 * action-type byte fixed at 6, a reference to the target screen and a reference to the variable.
 * Both references are resolved to ids through the shared manager.
 */
using System;
using System.Collections.Generic;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.GraphicInterfaces;
using JalmenexFormatTreePacker;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    internal class ScreenTransitionFormatter : IObjectFormatter<ITransitionByVariable>
    {
        private const byte ScreenTransitionTypeValue = 6;
        private const byte ActionTypeAttributeId = 1;
        private const byte ReferenceToScreenAttributeId = 2;
        private const byte ReferenceToVariableAttributeId = 3;
        private const byte ObjectTypeId = 23;

        private readonly IIdGenerator _idGenerator;
        private readonly ICommonVisualizationEntitiesManager _manager;

        /// <summary>
        /// Initialize a new <see cref="ScreenTransitionFormatter"/> instance.
        /// </summary>
        public ScreenTransitionFormatter(IIdGenerator idGenerator, ICommonVisualizationEntitiesManager manager)
        {
            _idGenerator = idGenerator ?? throw new ArgumentNullException(nameof(idGenerator));
            _manager = manager ?? throw new ArgumentNullException(nameof(manager));
        }


        /// <inheritdoc />
        public FormatObject MakeFormattedObject(ITransitionByVariable valueToFormat)
        {
            // The object's own id comes from the generator, while the ids inside its attributes
            // come from the manager.
            ushort nextId = _idGenerator.GetNextId();

            return new FormatObject(new List<FormatObject>(0),
                CreateAttributes(valueToFormat),
                ObjectTypeId,
                nextId);
        }

        private List<FormatAttribute> CreateAttributes(ITransitionByVariable valueToFormat)
        {
            FormatAttribute actionType = new FormatAttribute(ActionTypeAttributeId,
                AttributeFormatter.ValueTypeAndAttributeToSingleByte(1,
                    AttributeFormatter.GetValueTypeBinary(typeof(byte))),
                new[] { ScreenTransitionTypeValue });

            // The target's manager screen id is the same value ScreenFormatter gives that screen's
            // object; its byte length follows GetScreenId's return type.
            FormatAttribute refernceToScreen = new FormatAttribute(ReferenceToScreenAttributeId,
                AttributeFormatter.VidReferenceType,
                BitConverter.GetBytes(_manager.GetScreenId(valueToFormat.Target.Id)));

            FormatAttribute referenceToVariable = new FormatAttribute(ReferenceToVariableAttributeId,
                AttributeFormatter.VariableReferenceType,
                BitConverter.GetBytes(_manager.GetVariableId(valueToFormat.Variable.Id)));

            // Attributes are listed in id order 1, 2, 3.
            return new List<FormatAttribute>() { actionType, refernceToScreen, referenceToVariable };
        }
    }
}

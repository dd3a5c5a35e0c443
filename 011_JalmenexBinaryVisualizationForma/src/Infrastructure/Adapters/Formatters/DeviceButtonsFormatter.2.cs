/*
 * Formats a device button like any other control, then prepends an attribute holding the button's
 * on-device id as one constant byte. That attribute's id is looked up under the name "Id" for the
 * button's own name.
 */
using System;
using JalmenexFormatTreePacker;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    internal class DeviceButtonsFormatter : ControlFormatter, IObjectFormatter<IDeviceButton>
    {
        public DeviceButtonsFormatter
        (
            AttributeFormatter attributeFormatter,
            IIdGenerator idGenerator,
            IVisualizationTypesRepository visualizationTypesRepository
        ) : base(attributeFormatter, idGenerator, visualizationTypesRepository)
		{}
        
        /// <summary>
        /// This overload serves IDeviceButton. Calls made through IControl still reach the
        /// inherited ControlFormatter method, which adds no id attribute.
        /// </summary>
        public FormatObject MakeFormattedObject(IDeviceButton button)
        {
            var btn = button ?? throw new ArgumentNullException(nameof(button));
            
            var attributes = SelectAttributesFromProperties(btn);
            
            // In the default unchecked context the byte cast keeps only the low 8 bits, so an id
            // of 300 is written as 44.
            var idFormattedAttribute = new FormatAttribute
            (
                _visualizationTypesRepository.GetAttributeTypeId(btn.Name, "Id"),
                AttributeFormatter.ValueTypeAndAttributeToSingleByte
                (
                    AttributeFormatter.ConstantValueAttributeType,
                    AttributeFormatter.GetValueTypeBinary(typeof(byte))
                ),
                new byte[]
                {
                    (byte)btn.IdOnDevice
                }
            );
            // Inserting at index 0 puts the id ahead of every property attribute.
            attributes.Insert(0, idFormattedAttribute);
			
            return new FormatObject
            (
                new System.Collections.Generic.List<FormatObject>(),
                attributes,
                _visualizationTypesRepository.GetObjectTypeId(btn.Name),
                _idGenerator.GetNextId()
            );
        }
    }
}

/*
 * Formats a device button like any control, filtering its properties through the inherited policy
 * and repository chain. It adds an extra Id attribute holding the button's on-device id and takes
 * the node type only from the repository by name, so format policies never change a button's type.
 */
using JalmenexFormatTreePacker;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.GraphicInterfaces;
using System;
using System.Collections.Generic;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    internal class DeviceButtonsFormatter : ControlFormatter, IObjectFormatter<IDeviceButton>
    {
        public DeviceButtonsFormatter(
            AttributeFormatter attributeFormatter,
            IIdGenerator idGenerator,
            IVisualizationTypesRepository visualizationTypesRepository,
            IEnumerable<IControlFormatPolicy> formatPolicies = null)
            : base(attributeFormatter, idGenerator, visualizationTypesRepository, formatPolicies)
        {
        }
        
        public FormatObject MakeFormattedObject(IDeviceButton button)
        {
            var deviceButton = button ?? throw new ArgumentNullException(nameof(button));
            var attributes = SelectAttributesFromProperties(deviceButton);
            
            // The descriptor uses the literal 1 as its attribute kind, and IdOnDevice is cast to
            // one byte, so in the default unchecked context only its low 8 bits are kept.
            var idOnDeviceAttribute = new FormatAttribute(
                _visualizationTypesRepository.GetAttributeTypeId(deviceButton.Name, "Id"),
                AttributeFormatter.ValueTypeAndAttributeToSingleByte(
                    1,
                    AttributeFormatter.GetValueTypeBinary(typeof(byte))),
                new []{(byte) deviceButton.IdOnDevice});
            
            // Index 0 puts the Id attribute ahead of every attribute derived from properties.
            attributes.Insert(0, idOnDeviceAttribute);
                
            return new FormatObject(
                new List<FormatObject>(),
                attributes,
                _visualizationTypesRepository.GetObjectTypeId(deviceButton.Name),
                _idGenerator.GetNextId());
        }
    }
}

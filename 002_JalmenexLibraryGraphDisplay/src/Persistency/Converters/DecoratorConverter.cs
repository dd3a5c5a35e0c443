/*
 * Combines several property serializers into one by handing each call to the first inner
 * serializer that accepts the value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.Persistency.Converters
{
    internal class DecoratorConverter : IPropertySerializer
    {
        private readonly IEnumerable<IPropertySerializer> _serializers;

        public DecoratorConverter(IEnumerable<IPropertySerializer> converters)
        {
            // The sequence is kept as given and enumerated again on every call. Its order decides
            // which serializer wins when more than one matches.
            _serializers = converters ?? throw new ArgumentNullException(nameof(converters));
        }

        public bool CanSerialize(object propertyValue)
        {
            return _serializers.Any(c => c.CanSerialize(propertyValue));
        }

        public bool CanDeserialize(object propertyStoreModel)
        {
            return _serializers.Any(c => c.CanDeserialize(propertyStoreModel));
        }

        public object Deserialize(object propertyStoreModel, ScreenNamesMapper fullNameToScreen, IVisualizationRoot visualizationRoot = null!)
        {
            // If no inner serializer accepts the model, First throws InvalidOperationException, so
            // callers check CanDeserialize first.
            return _serializers.First(c => c.CanDeserialize(propertyStoreModel)).Deserialize(propertyStoreModel, fullNameToScreen, visualizationRoot);
        }

        public object Serialize(object propertyValue)
        {
            return _serializers.First(c => c.CanSerialize(propertyValue)).Serialize(propertyValue);
        }
    }
}

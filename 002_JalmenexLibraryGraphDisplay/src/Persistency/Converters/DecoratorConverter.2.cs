using Jalmenex.GraphicInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.Persistency.Converters
{
    /// <summary>
    /// Acts as one serializer over a list of others. Each call goes to the first inner serializer
    /// that accepts the value.
    /// </summary>
    internal class DecoratorConverter : IPropertySerializer
    {
        private readonly IEnumerable<IPropertySerializer> _serializers;

        public DecoratorConverter(IEnumerable<IPropertySerializer> converters)
        {
            _serializers = converters ?? throw new ArgumentNullException(nameof(converters));
        }

        public bool CanSerialize(object propertyValue)
        {
            // The inner list is enumerated again on every call.
            return _serializers.Any(c => c.CanSerialize(propertyValue));
        }

        public bool CanDeserialize(object propertyStoreModel)
        {
            return _serializers.Any(c => c.CanDeserialize(propertyStoreModel));
        }

        public object Deserialize(object propertyStoreModel, ScreenNamesMapper fullNameToScreen, IVisualizationRoot visualizationRoot = null)
        {
            // The order of the list decides which serializer wins when several accept a value.
            // First throws InvalidOperationException when none accepts, so callers check
            // CanDeserialize first.
            return _serializers.First(c => c.CanDeserialize(propertyStoreModel)).Deserialize(propertyStoreModel, fullNameToScreen, visualizationRoot);
        }

        public object Serialize(object propertyValue)
        {
            return _serializers.First(c => c.CanSerialize(propertyValue)).Serialize(propertyValue);
        }
    }
}

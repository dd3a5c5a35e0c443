/*
 * Combines several converters and passes each call to the first, in enumeration order, that
 * accepts the object.
 */
using Jalmenex.General.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
	class DecoratorConverter : IPersistecneTypeConverter
	{
		private readonly IEnumerable<IPersistecneTypeConverter> _converters;

		public DecoratorConverter(IEnumerable<IPersistecneTypeConverter> converters)
		{
			_converters = converters 
				?? throw new ArgumentNullException(nameof(converters));
		}

		public bool CanConvert(object modelObject)
		{
			return _converters.Any(c => c.CanConvert(modelObject));
		}

		public bool CanConvertBack(object persistanceObject)
		{
			return _converters.Any(c => c.CanConvertBack(persistanceObject));
		}

		public object ConvertToModelType(object persistanceObject)
		{
			// First throws InvalidOperationException when no converter matches, so CanConvertBack
			// or CanConvert should be checked first. The sequence is enumerated again on every
			// call.
			return _converters.First(c => c.CanConvertBack(persistanceObject)).ConvertToModelType(persistanceObject);
		}

		public object ConvertToPersistanceType(object modelObject)
		{
			return _converters.First(c => c.CanConvert(modelObject)).ConvertToPersistanceType(modelObject);
		}
	}
}

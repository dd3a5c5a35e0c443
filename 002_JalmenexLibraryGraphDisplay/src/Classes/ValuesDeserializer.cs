using System;
using System.Drawing;
using System.Globalization;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.Classes
{
    public static class ValuesDeserializer
    {
        /// <summary>
        /// Non-string input is returned unchanged. String input is parsed according to typeOut,
        /// which must be a VariableType or a Color instance. Stored text is read with the invariant
        /// culture unless a culture is given, as the property grid gives the user's own.
        /// </summary>
        public static object GetConcreteValueFromString(object valueIn, object typeOut, CultureInfo culture = null)
        {
			if (!(valueIn is String))
			{
				return valueIn;
			}

	        if (typeOut is VariableType)
	        {
		        var outType = (VariableType) typeOut;

		        switch (outType)
		        {
			        case VariableType.Boolean:
				        return Boolean.Parse(valueIn.ToString());
					case VariableType.Float:
						// Parsed with the invariant culture, so the decimal separator of
						// stored text does not depend on the machine.
						return Convert.ToSingle(valueIn, culture ?? CultureInfo.InvariantCulture);
					case VariableType.Integer:
						return Convert.ToUInt32(valueIn);
					case VariableType.String:
						return valueIn;
		        }
	        }

	        // typeOut acts only as a marker here; its own colour value is not used.
	        if (typeOut is Color)
	        {
		        return Color.FromName((String) valueIn);
	        }

	        throw new ArgumentException(string.Format("value has wrong type {0}", valueIn.GetType()));
        }
    }
}

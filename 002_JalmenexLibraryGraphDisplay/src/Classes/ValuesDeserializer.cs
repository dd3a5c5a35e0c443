using System;
using System.Drawing;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.Classes
{
    public static class ValuesDeserializer
    {
        /// <summary>
        /// Non-string input is returned unchanged. String input is parsed according to typeOut,
        /// which must be a VariableType or a Color instance.
        /// </summary>
        public static object GetConcreteValueFromString(object valueIn, object typeOut)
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
						// Convert methods use the current culture, so the decimal separator
						// depends on the machine.
						return Convert.ToSingle(valueIn);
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

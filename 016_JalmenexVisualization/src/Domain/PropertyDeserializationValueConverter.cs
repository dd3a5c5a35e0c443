using System.Globalization;

namespace Jalmenex.Visualization.Serialization
{
	/// <summary>
	/// Brings a property value read from an older binary project to the form the property now keeps.
	/// </summary>
	public abstract class PropertyDeserializationValueConverter
	{
		public abstract object Convert(object value);
	}

	/// <summary>
	/// Older projects kept float constants as text; they come back as float.
	/// </summary>
	public sealed class LegacyFloatPropertyDeserializationValueConverter : PropertyDeserializationValueConverter
	{
		public override object Convert(object value)
			=> value is string text ? float.Parse(text.Replace(',', '.'), CultureInfo.InvariantCulture) : value;
	}
}

/*
 * Validates a value in place (passed by ref) for a parent control element.
 */
namespace Jalmenex.ExternalInterfaces.Interfaces;
public interface IPropertyValidator
{
	void Validate(ref object value, IControlElement parent);
}

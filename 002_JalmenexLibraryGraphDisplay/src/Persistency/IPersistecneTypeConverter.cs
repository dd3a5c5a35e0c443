/*
 * Maps objects between model and persistence types in both directions; CanConvert and
 * CanConvertBack test each direction.
 */
namespace Jalmenex.LibraryGraphDisplay.Persistency
{
    public interface IPersistecneTypeConverter
    {
        object ConvertToPersistanceType(object modelObject);
        object ConvertToModelType(object persistanceObject);

        bool CanConvert(object modelObject);
        bool CanConvertBack(object persistanceObject);
    }
}

/*
 * Contract for views that show the metadata of one component type.
 */
namespace Jalmenex.ExternalInterfaces.Interfaces
{
    public interface IMetaDataView<T> where T : ComponentMetaDataBase
    {
        void DisplayMetaData(T component);
    }
}

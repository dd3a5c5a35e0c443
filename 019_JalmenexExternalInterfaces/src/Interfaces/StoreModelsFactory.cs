/*
 * Contracts for creating metadata controls and store models, plus a compression-level enum whose
 * None is zero.
 */
using System.Windows.Forms;

namespace Jalmenex.ExternalInterfaces.Interfaces
{
    public interface IViewableMetaData
    {
        Control CreateMetaDataView();
    }

    public interface IStoreModelsFactory
    {
        void CreateStoreModels();
    }
}

namespace Jalmenex.ExternalInterfaces
{
    public enum ZipCompression
    {
        None = 0,
        Fast = 5,
        Slow = 9
    }
}

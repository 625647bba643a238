/*
 * Gives the data root, factory data path and educational-licence flag.
 */
namespace Draravo.ServiceLayer.Domain.Interfaces
{
    public interface IDraravoContext
    {
        string DataRoot { get; }

        bool IsEducationalLicence { get; }

        string FactoryDataPath { get; }
    }
}

/*
 * Per-source factory for FHS access: supplies difference writers, repository and status reporter,
 * company configuration and connection details, and writes itself to an XmlWriter.
 */
using System.Xml;

namespace Draravo.Model
{
    public interface IFHSFactory
    {
        IDifferenceWriter<T> GetDifferenceWriter<T>();
        IFHSRepository GetFHSRepository();
        IFHSStatusReporter GetFHSStatusReporter();
        CompanyConfiguration GetCompanyConfiguration(string draravoCompanyId);
        void SaveTo(XmlWriter xmlWriter);

        string GetConnectionString();
        string GetUrl();
        string GetFHSCompanyId();

        FHSType GetFHSType();
    }
}

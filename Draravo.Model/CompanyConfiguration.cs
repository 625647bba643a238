// ReSharper disable once CheckNamespace
namespace Draravo.Model
{
    /// <summary>
    /// CompanyConfiguration pairs a company id with an FHS factory. FiscalYear is the only settable
    /// property, and the constructor leaves it null.
    /// </summary>
    public class CompanyConfiguration
    {
        public CompanyConfiguration(string companyId, IFHSFactory fhsFactory)
        {
            CompanyId = companyId;
            FHSFactory = fhsFactory;
        }

        public string CompanyId { get; private set; }

        public IFHSFactory FHSFactory { get; private set; }

        public FiscalYear FiscalYear { get; set; }

        public override string ToString()
        {
            return string.Format("Företag: {0}\nFHS: {1}", CompanyId, FHSFactory);
        }
    }
}

/*
 * A Company copy with the source's id and name and false passed to the base; its hash is the base
 * hash XOR 11, so it differs.
 */
namespace Draravo.Model
{
    public class SnapshotCompany : Company
    {
        public SnapshotCompany(Company company) : base(company.Id, company.Name, false)
        {
        }
        public override int GetHashCode()
        {
            return base.GetHashCode() ^ 11;
        }
    }
}

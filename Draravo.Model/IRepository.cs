/*
 * Per-company store of T: get or try-get by id, read all as a TimestampList, save, fetch the last
 * one, and sync a table between companies.
 */
namespace Draravo.Model
{
    public interface IRepository<T>
    {
        T Get(Company company, string id);
        bool TryGet(Company company, string id, out T instance);
        TimestampList<T> GetAll(Company company);
        void SyncronizeTable(Company fromCompany, Company toCompany);
        void Save(T objectToSave, Company company);
        T LastOne(Company company);
    }
}

/*
 * Generic repository contract that returns all items of a company as a timestamped list.
 */
using Draravo.Model;

namespace Draravo.Repositories.Fendafen
{
    public interface ICachingRepository<T>
    {
        TimestampList<T> GetAll(Company company);
    }
}

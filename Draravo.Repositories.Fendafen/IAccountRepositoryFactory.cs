/*
 * Factory contract that produces a caching repository of accounts.
 */
using Draravo.Model;

namespace Draravo.Repositories.Fendafen
{
    public interface IAccountRepositoryFactory
    {
        ICachingRepository<IAccount> CreateAccountRepository();
    }
}

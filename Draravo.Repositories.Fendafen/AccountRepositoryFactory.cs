/*
 * Creates AccountRepository instances from injected dependencies. It reads the database path's
 * Path when each repository is created, and every repository gets the same static logger. Each
 * call returns a new repository with its own empty caches.
 */
using Draravo.Model;
using log4net;

namespace Draravo.Repositories.Fendafen
{
    public class AccountRepositoryFactory : IAccountRepositoryFactory
    {
        private readonly IDatabasePath _databasePath;
        private readonly IFileIO _fileIo;
        private readonly IFiscalYearRepository _fiscalYearRepository;
        private readonly IIniFile _iniFile;
        private readonly IJitMaker _jitMaker;
        private readonly IDraravoTableFactory _tableFactory;
        private readonly IDraravoTransactionAdapterFactory _draravoTransactionAdapterFactory;

        public AccountRepositoryFactory(
            IDraravoTableFactory tableFactory,
            IFiscalYearRepository fiscalYearRepository,
            IDatabasePath databasePath,
            IIniFile inifile,
            IFileIO fileIO,
            IJitMaker jitMaker,
            IDraravoTransactionAdapterFactory draravoTransactionAdapterFactory)
        {
            _databasePath = databasePath;
            _fileIo = fileIO;
            _fiscalYearRepository = fiscalYearRepository;
            _iniFile = inifile;
            _jitMaker = jitMaker;
            _tableFactory = tableFactory;
            _draravoTransactionAdapterFactory = draravoTransactionAdapterFactory;
        }

        /// <summary>
        /// A new instance on every call, so repositories made by separate calls share no cached
        /// accounts.
        /// </summary>
        public ICachingRepository<IAccount> CreateAccountRepository()
        {
            return new AccountRepository(
                _databasePath.Path,
                _tableFactory,
                _fiscalYearRepository,
                _iniFile,
                _fileIo,
                _draravoTransactionAdapterFactory,
                Log,
                _jitMaker);
        }

        /// <summary>
        /// One logger for the class, passed to every repository this factory creates.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(AccountRepositoryFactory));
    }
}

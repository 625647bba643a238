/*
 * Maps each KUND.EXD row to one customer wrapped by JitMaker, reading Forepers, Kundnr and Orgnr
 * from the row and resolving Fordkonto through the injected account repository for the same
 * company.
 */
using System.Collections.Generic;
using Draravo.Model;
using log4net;

namespace Draravo.Repositories.Fendafen
{
    public class CustomerRepository : CachingRepository<ICustomer>
    {
        private readonly IRepository<IAccount> _accountRepository;

        public CustomerRepository(string draravoDatabasePath, IDraravoTableFactory draravoTableFactory, IFiscalYearRepository fiscalYearRepository, JitMaker jitmaker, FileIO fileIo, ILog log, IRepository<IAccount> accountRepository) 
            : base(draravoDatabasePath, draravoTableFactory, fiscalYearRepository, jitmaker, fileIo, log)
        {
            _accountRepository = accountRepository;
        }

        protected override IEnumerable<ICustomer> CreateModelObject(DraravoRow row, Company company)
        {
            // The lambda captures the row and company, so the columns and the account lookup are
            // read when the wrapper invokes it, not when this enumerator yields.
            yield return JitMaker.CreateJitWrapperFor(() => ActuallyCreateCustomer(row, company));
        }

        private ICustomer ActuallyCreateCustomer(DraravoRow row, Company company)
        {
            var name = (string) row["Forepers"];
            var id = (string) row["Kundnr"];
            var orgNumber = (string) row["Orgnr"];
            var account = _accountRepository.Get(company, (string) row["Fordkonto"]);
            return new Customer(name, id, orgNumber, account);
        }

        protected override string TableName
        {
            get { return "KUND.EXD"; }
        }
    }
}

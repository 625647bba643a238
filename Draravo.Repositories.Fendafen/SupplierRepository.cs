/*
 * Reads suppliers from LEV.EXD, but each row becomes a lazy proxy made by JitMaker. The real
 * Supplier is built only the first time a member of the proxy is used, and its cost and ledger
 * accounts are fetched from the account repository at that point. Lookup errors, VAT warnings and
 * validation exceptions therefore surface at that first use, not when GetAll or Get return. Single
 * lookups go by the Levnr column.
 */
using System.Collections.Generic;
using Draravo.Model;
using log4net;

namespace Draravo.Repositories.Fendafen
{
    public class SupplierRepository : CachingRepository<ISupplier>
    {
        private readonly IRepository<IAccount> _accountRepository;

        public SupplierRepository(string draravoDatabasePath, IDraravoTableFactory draravoTableFactory,
            IFiscalYearRepository fiscalYearRepository, IRepository<IAccount> accountRepository, FileIO fileIo, ILog log, JitMaker jitMaker)
            : base(draravoDatabasePath, draravoTableFactory, fiscalYearRepository, jitMaker, fileIo, log)
        {
            _accountRepository = accountRepository;
        }

        protected override ISupplier InternalGet(Company company, string id)
        {
            return GetSingleRow(company, id, "Levnr");
        }

        protected override IEnumerable<ISupplier> CreateModelObject(DraravoRow row, Company company)
        {
            // The lambda keeps row and company alive until the proxy is first used.
            yield return
                 JitMaker.CreateJitWrapperFor(() => JitCreateModelObject(row, company));
        }

        private ISupplier JitCreateModelObject(DraravoRow row, Company company)
        {
            IAccount costAccount;
            var costAccountNumber = (string) row["Kostkto"];
            var supplierName = (string) row["Levnamn"];
            var supplierNumber = (string) row["Levnr"];

            // A missing cost account only logs a warning, and the supplier keeps whatever TryGet
            // put in costAccount; the ledger account below goes through Get instead.
            if (!_accountRepository.TryGet(company, costAccountNumber, out costAccount))
            {
                Log.WarnFormat("Kunde inte ladda kostnadskontot {0} för leverantör {1} - {2}", costAccountNumber, supplierNumber, supplierName);    
            }
            
            var ledgerAccount = _accountRepository.Get(company, (string) row["Skuldkto"]);

            var corporateIdentityId = (string) row["Orgnr"];
            // Unboxing to int? accepts either a stored null or a boxed int.
            int? paymentTerm = (int?) row["Netvillk"];
            var momsSat = ParseVat((string) row["Momskat"]);

            var supplier = new Supplier(supplierName, supplierNumber, corporateIdentityId, paymentTerm,
                momsSat, costAccount, ledgerAccount);

            ValidateSupplier(supplier);
            return supplier;
        }

        /// <summary>
        /// A supplier must have a ledger account whose ReskontraTyp is Leverantorsreskontra;
        /// otherwise DraravoModelValidationException is thrown with the supplier Id.
        /// </summary>
        private static void ValidateSupplier(ISupplier supplier)
        {
            if (supplier.LedgerAccount == null)
            {
                throw new
                    DraravoModelValidationException("Leverantören med ID {0} saknar skuldkonto.", supplier.Id);
            }

            if (supplier.LedgerAccount.ReskontraTyp != ReskontraTyp.Leverantorsreskontra)
            {
                throw new DraravoModelValidationException(
                    "Leverantören med ID {0} har ett registrerat skuldkonto ({1}) men kontot är inte kopplat till en reskontra.",
                    supplier.Id, supplier.LedgerAccount.Id);
            }
        }

        /// <summary>
        /// Maps the four known codes to rates, so for example R1 X gives Reducerad1. A null code
        /// returns null without a warning, and any other unknown code logs a warning and returns
        /// null.
        /// </summary>
        private MomsSats? ParseVat(string vatCode)
        {
            if (vatCode == null)
            {
                return null;
            }

            switch (vatCode)
            {
                case "N":
                    return MomsSats.Oreducerad;
                case "0":
                    return MomsSats.Momsfri;
                case "R1 X":
                    return MomsSats.Reducerad1;
                case "R2 X":
                    return MomsSats.Reducerad2;
            }

            Log.WarnFormat("Otillåten momskod : {0}, sätts till NULL", vatCode);
            return null;
        }

        protected override string TableName
        {
            get { return "LEV.EXD"; }
        }
    }
}

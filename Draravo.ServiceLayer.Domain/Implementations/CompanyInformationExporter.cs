/*
 * Exports a company's active accounts, together with its non-standard VAT and interim account
 * settings, to an XML file. ExportCompanyInformation loads the accounts once and passes that list
 * down. Active accounts fill the container's Kontoplan, and the VAT and interim storages fill
 * Momskonto and Interimskonto. Then every account reference in the container is rewritten from an
 * account Id to that account's KontoNr2, and the XML handler writes the file. Translation must run
 * after both storages have run, or their references would be written untranslated.
 */
using Draravo.ServiceLayer.Domain.Implementations;
using Draravo.ServiceLayer.Domain.Types;
using Draravo.ServiceLayer.Domain.Interfaces;
using Draravo.Model;
using Draravo.Repositories.Fendafen;
using CompanyInformationObjects;
using Draravo.DataLayer.DataLayer;
using DataLayer;
using System;

namespace Draravo.ServiceLayer.Domain.Implementations
{
    public class CompanyInformationExporter : ICompanyInformationExporter
    {
        private readonly IAccountRepositoryFactory _accountRepositoryFactory;
        private readonly ICompanyInformationContainerFactory _companyInformationContainerFactory;
        private readonly ICompanyXmlIoHandler _companyXmlIoHandler;
        private readonly IFatalErrorReporter _fatalErrorReporter;
        private readonly IFiscalYearRepository _fiscalYearRepository;
        private readonly IInterimskontoStorage _interimskontoStorage;
        private readonly IVatAccountStorage _vatAccountStorage;

        public CompanyInformationExporter(
            ICompanyXmlIoHandler companyXmlIoHandler,
            IInterimskontoStorage interimskontoStorage,
            IVatAccountStorage vatAccountStorage,
            IAccountRepositoryFactory accountRepositoryFactory,
            ICompanyInformationContainerFactory companyInformationContainerFactory,
            IFatalErrorReporter fatalErrorReporter,
            IFiscalYearRepository fiscalYearRepository
            )
        {
            _companyXmlIoHandler = companyXmlIoHandler;
            _interimskontoStorage = interimskontoStorage;
            _vatAccountStorage = vatAccountStorage;
            _accountRepositoryFactory = accountRepositoryFactory;
            _companyInformationContainerFactory = companyInformationContainerFactory;
            _fatalErrorReporter = fatalErrorReporter;
            _fiscalYearRepository = fiscalYearRepository;
        }
        
        public void ExportCompanyInformation(string companyId, string xmlFileReceivingExportData)
        {
            // The company is identified only by companyId; the other two constructor arguments are
            // fixed for export.
            var draravoCompany = new Company(companyId, "", false);
            // The container's three sections start empty and are filled in place by the steps
            // below.
            var companyInformationContainer = _companyInformationContainerFactory.GetCompanyInformationContainer();

            TimestampList<IAccount> accounts = null;
            try
            {
                // If loading fails, the error is reported. Unless the reporter halts, accounts
                // stays null, and GetDataFromFendafen then throws on the foreach.
                accounts = _accountRepositoryFactory.CreateAccountRepository().GetAll(draravoCompany);
            }
            catch (Exception ex)
            {
                // The error is reported with the DataAccessLayerException type rather than
                // FatalErrorAndHalt, so whether the export goes on depends on the reporter.
                _fatalErrorReporter.FatalError(12005, ex.Message,
                 FatalErrorType.DataAccessLayerException);
            }
            // Collecting happens before translation so that every reference present gets mapped,
            // and the file is written last from the finished container.
            GetDataToExport(companyInformationContainer, draravoCompany, accounts);
            TranslateCompanyInformationFromAccount1ToAccount2(companyInformationContainer, accounts);
            _companyXmlIoHandler.ExportCompanyInformationToXML(companyInformationContainer, xmlFileReceivingExportData);
        }

        /// <summary>
        /// Kontoplan comes from the loaded account list, while interim and VAT settings are read
        /// from their storages for the same company.
        /// </summary>
        private void GetDataToExport(CompanyInformationContainer companyInformationContainer, Company company, TimestampList<IAccount> accounts)
        {
            GetDataFromFendafen(companyInformationContainer, company, accounts);
            _interimskontoStorage.GetAllNonStandardInterimskonto(companyInformationContainer, company);
            _vatAccountStorage.GetAllNonStandardMomskonto(companyInformationContainer, company);
        }

        private void GetDataFromFendafen(CompanyInformationContainer companyInformationContainer, Company company, TimestampList<IAccount> accounts)
        {
            // Kptyp comes from the fiscal year data, not from the accounts.
            companyInformationContainer.Kontoplan.Kptyp = _fiscalYearRepository.GetKontoplanstyp(company);

            foreach (var acc in accounts)
            {
                if (acc.ValidTo == null) // we shall only send active accounts
                {
                    // Kontonr keeps the account's Id; only the referencing fields are later mapped
                    // to KontoNr2.
                    var konto = new Konto
                    {
                        Kontonr = acc.Id,
                        Namn = acc.Name,
                        Typ = (Int16)acc.KontoTyp,
                        NK = (Int16)acc.NK,
                        Momsrad = acc.Momsrad,
                        Rekoll = (Int16)acc.Rekoll,
                    };

                    konto.Motkonto = acc.Motkonto;
                    konto.Ikonto1 = acc.Ikonto1;
                    konto.Ikonto2 = acc.Ikonto2;
                    konto.NKkont = acc.NKkont;
                    // Nullable attributes
                    if (acc.MomsKoll != null)
                    {
                        // When MomsKoll or Normsaldo is null, the Konto property is left
                        // unassigned and keeps the value it was created with.
                        konto.Momskoll = (Int16)acc.MomsKoll;
                    }
                    if (acc.Normsaldo != null)
                    {
                        konto.Normsaldo = (Int16)acc.Normsaldo;
                    }
                    companyInformationContainer.Kontoplan.Konto.Add(konto);
                }
            }
        }


        /// <summary>
        /// Each translation is given the unfiltered account list, so references to inactive
        /// accounts are still mapped even though those accounts are not exported.
        /// </summary>
        private void TranslateCompanyInformationFromAccount1ToAccount2(CompanyInformationContainer companyInformationContainer, TimestampList<IAccount> accounts)
        {
            TranslateForKontoplan(companyInformationContainer, accounts);
            TranslateForVatAccounts(companyInformationContainer, accounts);
            TranslateForInterimskonto(companyInformationContainer, accounts);
        }

        private void TranslateForKontoplan(CompanyInformationContainer companyInformationContainer, TimestampList<IAccount> accounts)
        {
            foreach (var konto in companyInformationContainer.Kontoplan.Konto)
            {
                konto.Motkonto = TranslateAccount1ToAccount2(konto.Motkonto, accounts);
                konto.Ikonto1 = TranslateAccount1ToAccount2(konto.Ikonto1, accounts);
                konto.Ikonto2 = TranslateAccount1ToAccount2(konto.Ikonto2, accounts);
            }
        }
        private void TranslateForVatAccounts(CompanyInformationContainer companyInformationContainer, TimestampList<IAccount> accounts)
        {
            companyInformationContainer.Momskonto.Skuld = TranslateAccount1ToAccount2(companyInformationContainer.Momskonto.Skuld, accounts);
            companyInformationContainer.Momskonto.Fordran = TranslateAccount1ToAccount2(companyInformationContainer.Momskonto.Fordran, accounts);
            companyInformationContainer.Momskonto.Oresutj = TranslateAccount1ToAccount2(companyInformationContainer.Momskonto.Oresutj, accounts);
            companyInformationContainer.Momskonto.IngMoms = TranslateAccount1ToAccount2(companyInformationContainer.Momskonto.IngMoms, accounts);
            companyInformationContainer.Momskonto.UtgMoms1 = TranslateAccount1ToAccount2(companyInformationContainer.Momskonto.UtgMoms1, accounts);
            companyInformationContainer.Momskonto.UtgMoms2 = TranslateAccount1ToAccount2(companyInformationContainer.Momskonto.UtgMoms2, accounts);
            companyInformationContainer.Momskonto.UtgMoms3 = TranslateAccount1ToAccount2(companyInformationContainer.Momskonto.UtgMoms3, accounts);
        }

        private void TranslateForInterimskonto(CompanyInformationContainer companyInformationContainer, TimestampList<IAccount> accounts)
        {
            companyInformationContainer.Interimskonto.Fbet_Int = TranslateAccount1ToAccount2(companyInformationContainer.Interimskonto.Fbet_Int, accounts);
            companyInformationContainer.Interimskonto.Fbet_kost = TranslateAccount1ToAccount2(companyInformationContainer.Interimskonto.Fbet_kost, accounts);
            companyInformationContainer.Interimskonto.Uppl_Int = TranslateAccount1ToAccount2(companyInformationContainer.Interimskonto.Uppl_Int, accounts);
            companyInformationContainer.Interimskonto.Uppl_kost = TranslateAccount1ToAccount2(companyInformationContainer.Interimskonto.Uppl_kost, accounts);
        }

        /// <summary>
        /// Returns the KontoNr2 of the first account whose Id equals the value, compared with
        /// ordinal string equality. A null reference, or an Id with no matching account, becomes
        /// null, so that reference is dropped from the export. Each call scans the whole list, so
        /// translating the Kontoplan costs up to accounts × accounts comparisons.
        /// </summary>
        private string TranslateAccount1ToAccount2(string accountIdToLookUp, TimestampList<IAccount> accounts)
        {
            if (accountIdToLookUp != null)
            {
                foreach (var account in accounts)
                {
                    if (account.Id == accountIdToLookUp)
                    {
                        return account.KontoNr2;
                    }
                }
            }
            return null;

        }

    }
}

/*
 * Supplies a company's VAT rates as three fixed entries that share the incoming VAT account named
 * in the company's FORETAG.INI; table rows are not used. The account number is read from the ini
 * file, translated with TranslateToP and resolved through the account repository. If the account
 * can't be found, a warning is logged and an empty list is returned. A digest built from the
 * entries' ToString output is written for another company by SyncronizeTable and read back by
 * GetDigest in snapshot mode.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Draravo.Model;
using log4net;

namespace Draravo.Repositories.Fendafen
{
    public class VatRepository: CachingRepository<VatInformation>
    {
        private readonly string _draravoDatabasePath;
        private readonly IFiscalYearRepository _fiscalYearRepository;
        private readonly IRepository<IAccount> _accountRepository;
        private readonly IIniFile _iniFile;
        private readonly FileIO _fileIo;
        private readonly IAccountTranslation Translation;

        public VatRepository(string draravoDatabasePath, 
            IDraravoTableFactory draravoTableFactory,
            IFiscalYearRepository fiscalYearRepository,
            IRepository<IAccount> accountRepository,
            FileIO fileIo,
            IIniFile iniFile,
            ILog log,
            JitMaker jitMaker,
            IAccountTranslation translation) :
            base(draravoDatabasePath, draravoTableFactory, fiscalYearRepository, jitMaker, fileIo, log)
        {
            _draravoDatabasePath = draravoDatabasePath;
            _fiscalYearRepository = fiscalYearRepository;
            _accountRepository = accountRepository;
            _iniFile = iniFile;
            _fileIo = fileIo;
            Translation = translation;
        }

        private string _getIncomingVatAccountStr(Company company)
        {
            // The ini location comes from the base class's CalculatePathToTable for TableName,
            // which this class overrides as FORETAG.INI.
            var iniPath = CalculatePathToTable(company, TableName);
            
            return _iniFile.ReadString(iniPath, "MOMSKONTON", "IngMoms");
        }

        public IAccount GetIncomingVatAccount(Company company)
        {
            // The ini value is translated with TranslateToP before lookup, so a mapped number is
            // looked up under its Kontonr2 counterpart; null is returned when the repository has
            // no such account.
            var accountNr = Translation.TranslateToP(_getIncomingVatAccountStr(company));

            IAccount account;

            if (_accountRepository.TryGet(company, accountNr, out account))
            {
                return account;
            }
            return null;
        }

        public override TimestampList<VatInformation> GetAll(Company company)
        {
            var account = GetIncomingVatAccount(company);

            if (account != null)
            {
                // The rates 25, 12 and 6 are fixed here; only the account comes from the company.
                var result = new VatInformation[]
                {
                    new VatInformation("Oreducerad moms", MomsSats.Oreducerad, account, 25),
                    new VatInformation("Reducerad moms 1", MomsSats.Reducerad1, account, 12),
                    new VatInformation("Reducerad moms 2", MomsSats.Reducerad2, account, 6)
                };

                return new TimestampList<VatInformation>(result, 0);
            }
            else
            {
                // The ini value is read and translated again only to name the missing account in
                // the warning.
                var accountNrInCompany = Translation.TranslateToP(_getIncomingVatAccountStr(company));
                Log.WarnFormat("Kunde inte ladda kontot {0} för ingående moms.", accountNrInCompany);
                return new TimestampList<VatInformation>(new VatInformation[] { }, 0);
            }
        }

        public int GetTimestamp(Company company)
        {
            // vat codes are not permanent, we should not need this
            return -1;
        }

        public string GetDigest(Company company, bool snapshot)
        {
            string digest;

            // Snapshot mode reads the digest last written to this company's Moms.dgst by
            // SyncronizeTable; a missing directory or file gives a fixed placeholder instead of
            // throwing.
            if (snapshot)
            {
                try
                {
                    digest = File.ReadAllText(_calculatePathToDigestFile(company));
                }
                catch (DirectoryNotFoundException)
                {
                    digest = "Gallimattias"; // must be something funny that differs, to show for change
                }
                catch (FileNotFoundException)
                {
                    digest = "Gallimattias"; // must be something funny that differs, to show for change
                }

                return digest;
            }
            else
            {
                string hash = "";

                // The live digest wraps each entry's ToString in angle brackets and concatenates
                // them, so three entries give "<a><b><c>"; an unresolved account gives an empty
                // string.
                foreach (var vat in GetAll(company))
                {
                    hash += "<" + vat.ToString() + ">";
                }

                return hash;
            }
        }

        protected string _calculatePathToDigestFile(Company company)
        {
            // Uses the same directory layout as the period-lock ini: database root, then company
            // Id, then first active year directory.
            var fiscalYearPath = Path.Combine(_draravoDatabasePath, company.Id,
                _fiscalYearRepository.GetFirstActiveYearDirectory(company));

            return Path.Combine(fiscalYearPath, "Moms.dgst");
        }

        private void _saveDigest(string fileName, string digest)
        {
            File.WriteAllText(fileName, digest);
        }

        /// <summary>
        /// Writes the source company's live digest into the target company's Moms.dgst, creating
        /// the year directory first because File.WriteAllText does not create missing directories.
        /// </summary>
        public override void SyncronizeTable(Company fromCompany, Company toCompany)
        {
            string fileName = _calculatePathToDigestFile(toCompany);

            string directory = Path.GetDirectoryName(fileName);

            if (!_fileIo.DirectoryExists(directory))
            {
                _fileIo.CreateDirectory(directory);
            }

            _saveDigest(fileName, GetDigest(fromCompany, false));
        }

        /// <summary>
        /// GetAll builds its entries from the ini setting instead of table rows, so this row
        /// conversion throws NotSupportedException.
        /// </summary>
        protected override IEnumerable<VatInformation> CreateModelObject(DraravoRow row, Company company)
        {
            throw new NotSupportedException();
        }

        protected override string TableName => "FORETAG.INI";
    }
}

/*
 * Decides whether a company's period is locked by reading FORETAG.INI from the company's first
 * active fiscal-year directory, with the file parsed again on every call. Reading and interpreting
 * the file are guarded separately, so the thrown message says which step failed and appends the
 * original error's message.
 */
using System;
using System.IO;
using Draravo.Model;
using IniParser;
using IniParser.Model;

namespace Draravo.Repositories.Fendafen
{
    public class PeriodLockChecker : IPeriodLockChecker
    {
        private readonly string _draravoDatabasePath;
        private readonly IFiscalYearRepository _fiscalYearRepository;

        public PeriodLockChecker(string draravoDatabasePath, IFiscalYearRepository fiscalYearRepository)
        {
            _draravoDatabasePath = draravoDatabasePath;
            _fiscalYearRepository = fiscalYearRepository;
        }

        public bool PeriodIsLocked(Company company, DateTime dateTime)
        {
            IniData data;

            try
            {
                // The path is database root, then company Id, then first active year directory,
                // then FORETAG.INI.
                var iniPath = Path.Combine(_draravoDatabasePath, company.Id);

                var firstActiveYearDirectory = _fiscalYearRepository.GetFirstActiveYearDirectory(company);
                iniPath = Path.Combine(iniPath, firstActiveYearDirectory);
                iniPath = Path.Combine(iniPath, "FORETAG.INI");

                var parser = new FileIniDataParser();
                data = parser.ReadFile(iniPath);
            }
            catch (Exception e)
            {
                throw new Exception("Kunde inte läsa periodlås.\n\n" +
                                         "Foretag.ini kunde inte läsas in pga följande fel:\n" +
                                         e.Message);
            }

            try
            {
                // yyMM gives a two-digit year followed by a two-digit month, so each calendar
                // month has its own section: "REDPER " followed by four digits.
                var sectionName = "REDPER " + dateTime.ToString("yyMM");
                var section = data[sectionName];

                // A month with no section, or a section without a Last key, counts as unlocked.
                if (section == null)
                    return false;

                var lockKey = section["Last"];

                if (lockKey == null)
                    return false;

                // The comparison is ordinal and case-sensitive, so only exactly "J" locks; "j" or
                // "J " do not.
                return string.CompareOrdinal(lockKey, "J") == 0;
            }
            catch (Exception e)
            {
                throw new Exception("Kunde inte läsa periodlås.\n\n" +
                                         "Foretag.ini kunde inte tolkas korrekt pga följande fel:\n" +
                                         e.Message);
            }
        }
    }
}

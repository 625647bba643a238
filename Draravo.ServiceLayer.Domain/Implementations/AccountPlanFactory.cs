/*
 * Builds an account plan from a tab-separated standard chart-of-accounts text file, turning each
 * qualifying line into a DraravoRow. CreateFromFile filters every data line by its company form
 * (Fform) and plan content (Ftyp) options. It then takes the account type and the normal posting
 * side from the line's Ktyp and NK options when present, and otherwise from rules keyed on the
 * account number's leading digits and the plan type. Unrecognised Ktyp, NK or NS values, and plan
 * types other than K10, K11, K12 and K13, raise AccountPlanConfigurationException. A non-numeric
 * account number raises AccountPlanException.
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
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Text;

namespace Draravo.ServiceLayer.Domain.Implementations
{
    public class AccountPlanFactory : IAccountPlanFactory
    {
        private readonly Interfaces.IDraravoContext context;

        public AccountPlanFactory(Interfaces.IDraravoContext context)
        {
            this.context = context;
        }

        /// <summary>
        /// Returns an empty plan when the path is null. FileMode.Open throws if the file does not
        /// exist, and its bytes are decoded with Encoding.Default. Lines are processed in file
        /// order, so Accounts keeps the order of the file.
        /// </summary>
        public IAccountPlan CreateFromFile(KontoplansTyp kontoplansTyp, ForetagsForm foretagsForm, KontoplansInnehall kontoplansInnehall, string standardkontoplanFilepath)
        {
            var accountPlan = new AccountPlan();

            if (standardkontoplanFilepath != null)
            {
                using (StreamReader sr = new StreamReader(new FileStream(standardkontoplanFilepath, FileMode.Open, FileAccess.Read), Encoding.Default))
                {
                    // Skip first three lines
                    sr.ReadLine();
                    sr.ReadLine();
                    sr.ReadLine();

                    // ReadLine returns null at end of file, which ends the loop. A file with three
                    // lines or fewer leaves line null here and yields an empty plan.
                    var line = sr.ReadLine();
                    while (line != null)
                    {
                        // Lines starting with '/' and empty lines are skipped. A line of only
                        // spaces is not empty, so it goes on to parsing and fails the numeric
                        // check.
                        if (!line.StartsWith("/") && line.Length > 0)
                        {
                            // In these files, the key-value splitter is tab instead of ':'
                            var fields = line.Split('\t');
                            // int.TryParse uses the default integer style, so surrounding
                            // whitespace and a leading sign are accepted. A number outside the int
                            // range fails like text does.
                            int accountId;
                            
                            // Account id must be numeric
                            if(!int.TryParse(fields[0], out accountId))
                            {
                                throw new AccountPlanException("Kontonummer måste vara numerisk");
                            }

                            // Every data line needs a second, tab-separated field; a line without
                            // a tab has a single field and indexing fields[1] throws.
                            var accountName = fields[1];
                            // Names of 31 characters or more are cut to their first 30, e.g. a
                            // 35-character name keeps characters 0 to 29; a 30-character name is
                            // kept whole.
                            if(accountName.Length >= 31)
                                accountName = accountName.Substring(0, 30);

                            // Holds the key:value options from the optional third field. Lookups
                            // are case-sensitive, and a missing key means the default for that
                            // setting.
                            var accountOptions = new Dictionary<string, string>();

                            // If there is additional data, a third field is available
                            if (fields.Length > 2)
                            {
                                // Split the string by comma, iterate the key-value pair
                                fields[2].Split(',').Select(option => option.Split(':')).Each(optionPair =>
                                {
                                    // Each comma-separated piece is split at ':' and both sides
                                    // are trimmed, so "Fform: AB , Ktyp:T" gives Fform=AB and
                                    // Ktyp=T. A piece without ':' has no second element and
                                    // throws, and a repeated key makes Dictionary.Add throw
                                    // ArgumentException.
                                    accountOptions.Add(optionPair[0].Trim(), optionPair[1].Trim());
                                });
                            }

                            // Check that the company form is included. EF HB KB AB EB ST IF EK
                            if (IsCompanyFormIncludedByOptions(accountOptions, foretagsForm) && IsAccountIncludedInKontoplansInnehall(accountOptions, kontoplansInnehall))
                            {
                                // Add row to kontoplan

                                var normalkontering = GetNormalKontering(kontoplansTyp, accountId, accountOptions);
                                // Both helpers prefer an explicit option and fall back to the
                                // number-based rules, so an option in the file always overrides
                                // them. The number rules see the parsed int, so a file id "0910"
                                // is judged as "910", by its leading '9'.
                                var type = GetAccountType(kontoplansTyp, accountId, accountOptions);

                                // NormSaldo defaults to Both unless an NS option is present, which
                                // is decoded by the same D/DK/K rules as NK.
                                NormalKontering saldo = NormalKontering.Both;
                                if (accountOptions.ContainsKey("NS"))
                                {
                                    saldo = GetNormalKonteringFromOptions(accountOptions, "NS");
                                }

                                short vatCode = 0;
                                if (accountOptions.ContainsKey("Momskod"))
                                {
                                    // short.Parse throws on a Momskod that is not numeric or does
                                    // not fit in a short.
                                    vatCode = short.Parse(accountOptions["Momskod"]);
                                }

                                // Avslut, Ikonto1 and Ikonto2 are copied exactly as written in the
                                // file; when the option is absent, the row gets null for that
                                // column.
                                string avslutningskonto = null;
                                if (accountOptions.ContainsKey("Avslut"))
                                {
                                    avslutningskonto = accountOptions["Avslut"];
                                }

                                string ikonto1 = null;
                                if (accountOptions.ContainsKey("Ikonto1"))
                                {
                                    ikonto1 = accountOptions["Ikonto1"];
                                }

                                string ikonto2 = null;
                                if (accountOptions.ContainsKey("Ikonto2"))
                                {
                                    ikonto2 = accountOptions["Ikonto2"];
                                }

                                // Kontonr1 and Kontonr2 both get the parsed number, so leading
                                // zeros in the file are lost, e.g. "0910" is stored as "910". The
                                // remaining flag columns get fixed values for every imported
                                // account.
                                var row = new DraravoRow();
                                row["Kontonr1"] = accountId.ToString();
                                row["Namn"] = accountName;
                                row["Typ"] = (short)type;
                                row["NK"] = (short)normalkontering;
                                row["Momsrad"] = vatCode;
                                row["REkoll"] = 1;
                                row["Motkonto"] = avslutningskonto;
                                row["Ikonto1"] = ikonto1;
                                row["Ikonto2"] = ikonto2;
                                row["Kontonr2"] = accountId.ToString();
                                row["Vilbort"] = 0;
                                row["Momskoll"] = 1;
                                row["Kvantkoll"] = 1;
                                row["NormSaldo"] = (short)saldo;
                                row["NKkont"] = 1;
                                row["AvdragFoU"] = 0;
                                row["Sjuklon"] = 0;

                                accountPlan.Accounts.Add(row);
                            }
                        }

                        // Read next line
                        line = sr.ReadLine();
                    }
                }
            }

            return accountPlan;
        }

        /// <summary>
        /// An NK option wins; otherwise the side comes from the account number and the plan type.
        /// </summary>
        private NormalKontering GetNormalKontering(KontoplansTyp kontoplansTyp, int accountId,
            Dictionary<string,string> accountOptions)
        {
            if (accountOptions.ContainsKey("NK"))
            {
                return GetNormalKonteringFromOptions(accountOptions, "NK");
            }
            else
            {                   
                return GetNormalKonteringByAccountId(accountId.ToString(), kontoplansTyp);
            }
        }

        /// <summary>
        /// Only the first one or two characters are read: "D" or "Debet" give Debit, "DK" gives
        /// Both, and anything starting with 'K' gives Credit. Any other first character, including
        /// a lower-case 'd', throws.
        /// </summary>
        private static NormalKontering GetNormalKonteringFromOptions(Dictionary<string, string> accountOptions, string optionKey)
        {
            string normalkontering = accountOptions[optionKey];

            if (normalkontering[0] == 'D')
            {

                if (normalkontering.Length > 1 && normalkontering[1] == 'K')
                {
                    return NormalKontering.Both;
                }
                else
                {
                    return NormalKontering.Debit;
                }

            }
            else if (normalkontering[0] == 'K')
            {
                return NormalKontering.Credit;
            }
            else
            {
                throw new AccountPlanConfigurationException(string.Format(
                    "{0} is not a recognized normalkontering", normalkontering));
            }
        }


        private KontoTyp GetAccountType(KontoplansTyp kontoplansTyp, int accountId,
            Dictionary<string,string> accountOptions)
        {
            if (accountOptions.ContainsKey("Ktyp"))
            {
                switch (accountOptions["Ktyp"][0])
                {                                                
                    case 'T':
                        return KontoTyp.Tillgang;
                    case 'S':
                        return KontoTyp.Skuld;
                    case 'K':
                        return KontoTyp.Kostnad;                            
                    case 'I':
                        return KontoTyp.Intäkt;
                    default:
                        throw new AccountPlanConfigurationException(string.Format(
                            "{0} is not a recognized account type", accountOptions["Ktyp"]));
                }
            } 
            else 
            {
                return GetNormalAccountType(accountId.ToString(), kontoplansTyp);
            }                
        }

        /// <summary>
        /// An account without Ftyp belongs to every plan content. With Ftyp, it is kept only when
        /// the requested content is Stor and the value is exactly "Stor", so any other Ftyp value
        /// excludes the account from every content.
        /// </summary>
        private bool IsAccountIncludedInKontoplansInnehall(Dictionary<string,string> accountOptions, KontoplansInnehall kontoplansInnehall)
        {
            if (accountOptions.ContainsKey("Ftyp"))
            {
                var ftyp = accountOptions["Ftyp"];
                if (kontoplansInnehall == KontoplansInnehall.Stor && ftyp == "Stor")
                {
                    return true;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fform lists two-letter codes back to back, e.g. "ABEK" is read as "AB" and "EK". The
        /// first chunk that matches the code for foretagsForm includes the account. A form with no
        /// case below never matches, and an account without Fform is included for every form.
        /// </summary>
        private bool IsCompanyFormIncludedByOptions(Dictionary<string, string> accountOptions, ForetagsForm foretagsForm)
        {
            if (accountOptions.ContainsKey("Fform"))
            {
                var companyFormList = accountOptions["Fform"];
                for (int i = 0; i < companyFormList.Length; i += 2)
                {
                    var companyForm = companyFormList.Substring(i, 2);
                    switch (foretagsForm)
                    {
                        case ForetagsForm.EnskildFirma:
                            if (companyForm == "EF") return true;
                            break;

                        case ForetagsForm.Handelsbolag:
                            if (companyForm == "HB") return true;
                            break;

                        case ForetagsForm.KommanditBolag:
                            if (companyForm == "KB") return true;
                            break;

                        case ForetagsForm.EnkeltBolag:
                            if (companyForm == "EB") return true;
                            break;

                        case ForetagsForm.EkonomiskForening:
                            if (companyForm == "EK") return true;
                            break;

                        case ForetagsForm.AktieBolag:
                            if (companyForm == "AB") return true;
                            break;

                        case ForetagsForm.IdeellForening:
                            if (companyForm == "IF") return true;
                            break;

                        case ForetagsForm.Stiftelse:
                            if (companyForm == "ST") return true;
                            break;

                    }
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Picks the type from the first digit, and for the 8-series from the second digit. The two
        /// plan families differ only for 81xx: "8110" is Kostnad under K10/K12 but Intäkt under
        /// K11/K13. A first character outside the handled digits, such as the '-' of a negative
        /// number, or any other plan type, falls through to the exception.
        /// </summary>
        private KontoTyp GetNormalAccountType(string accountId, KontoplansTyp kontoplansTyp)
        {
            if (kontoplansTyp == KontoplansTyp.K10 || kontoplansTyp == KontoplansTyp.K12)
            {
                switch (accountId[0])
                {
                    case '0':
                    case '9':
                        return KontoTyp.Tillgang;
                    case '1':
                        return KontoTyp.Tillgang;
                    case '2':
                        return KontoTyp.Skuld;
                    case '3':
                        return KontoTyp.Intäkt;
                    case '4':
                    case '5':
                    case '6':
                    case '7':
                        return KontoTyp.Kostnad;
                    case '8':
                        switch (accountId[1])
                        {                                                        
                            case '3':
                            case '2':
                            case '0':
                            case '\0':
                                return KontoTyp.Intäkt;
                            default:
                                return KontoTyp.Kostnad;
                        }
                }
            }
            else if (kontoplansTyp == KontoplansTyp.K11 || kontoplansTyp == KontoplansTyp.K13)
            {
                switch (accountId[0])
                {
                    case '0':
                    case '9':
                        return KontoTyp.Tillgang;
                    case '1':
                        return KontoTyp.Tillgang;
                    case '2':
                        return KontoTyp.Skuld;
                    case '3':
                        return KontoTyp.Intäkt;
                    case '4':
                    case '5':
                    case '6':
                    case '7':
                        return KontoTyp.Kostnad;
                    case '8':
                        switch (accountId[1])
                        {                                                        
                            case '3':
                            case '2':
                            case '1':
                            case '0':
                            case '\0':
                                return KontoTyp.Intäkt;
                            default:
                                return KontoTyp.Kostnad;
                        }
                }
            }
            
            throw new AccountPlanConfigurationException("Cannot detemine account type for account id "  + accountId);
        }

        /// <summary>
        /// Same structure as the type lookup, but for the normal posting side. In both families 0,
        /// 1, 2 and 9 give Both, 3xxx gives Credit except 37xx (Both), and 5xxx and 6xxx give
        /// Debit. K10/K12 make 78xx Both and other 7xxx Debit; K11/K13 make 77xx and 79xx Both,
        /// 78xx Debit, and 47xx Credit.
        /// </summary>
        private NormalKontering GetNormalKonteringByAccountId(string accountId, KontoplansTyp kontoplansTyp)
        {
            if (kontoplansTyp == KontoplansTyp.K10 || kontoplansTyp == KontoplansTyp.K12)
            {
                switch (accountId[0])
                {
                    case '0':
                    case '1':
                    case '2':
                    case '9':
                        return NormalKontering.Both;
                    case '3':
                        if (accountId[1] == '7') return NormalKontering.Both;
                        return NormalKontering.Credit;

                    case '4':
                    case '5':
                    case '6':
                        return NormalKontering.Debit;
                    case '7':
                        if (accountId[1] == '8') return NormalKontering.Both;
                        return NormalKontering.Debit;
                    // In K10/K12 the 8-series splits three ways: 81xx and 84xx give Debit, 80xx,
                    // 82xx and 83xx give Credit, and the rest give Both. In K11/K13 only 83xx
                    // gives Credit and 84xx gives Debit.
                    case '8':
                        switch (accountId[1])
                        {
                            case '4':
                            case '1':
                                return NormalKontering.Debit;
                            case '0':
                            case '2':
                            case '3':
                                return NormalKontering.Credit;                           
                            default:
                                return NormalKontering.Both;
                        }
                }
            }
            else if (kontoplansTyp == KontoplansTyp.K11 || kontoplansTyp == KontoplansTyp.K13)
            {
                switch (accountId[0])
                {
                    case '0':
                    case '1':
                    case '2':
                    case '9': return NormalKontering.Both;
                    case '3':
                        if (accountId[1] == '7') return NormalKontering.Both;
                        return NormalKontering.Credit;
                    case '4':
                        if (accountId[1] == '7') return NormalKontering.Credit;
                        return NormalKontering.Debit;
                    case '5':
                    case '6':
                        return NormalKontering.Debit;
                    case '7':
                        switch (accountId[1])
                        { 
                            case '9':
                            case '7': return NormalKontering.Both;
                            default: return NormalKontering.Debit;
                        }
                    case '8':
                        switch (accountId[1])
                        {
                            case '3': return NormalKontering.Credit;
                            case '4': return NormalKontering.Debit;
                            default: return NormalKontering.Both;

                        }
                }
            }

            throw new AccountPlanConfigurationException("Cannot determine normal account type for account number " + accountId);

        }

    }
}

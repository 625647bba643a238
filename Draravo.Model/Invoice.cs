/*
 * Holds one invoice and its coding lines, and rebalances those lines across booking dates. The
 * constructor fixes all values except the booking number and the coding collection.
 * BalanceAccountCodings groups codings by date, moves each non-invoice date with a non-zero total
 * onto temporary accounts, then FlattenAccountCodings merges lines sharing account, date, project
 * and cost pool and replaces the list. Equality and hashing rest on ledger series and booking
 * number.
 */
using System;
using System.Collections.Generic;

namespace Draravo.Model
{
    public class Invoice : IInvoice
    {
        public IFiscalYear FiscalYear { get; private set; }
        public LedgerSeries LedgerSeries { get; private set; }
        public int BookingNumber { get; set; }
        public DateTime Date { get; private set; }
        public ISupplier Supplier { get; private set; }
        public string ExternalId { get; private set; }
        public DateTime? DueDate { get; private set; }
        public string SupplierInvoiceId { get; private set; }
        public string OcrNumber { get; private set; }
        public bool Signed { get; private set; }
        public string SignedBy { get; private set; }
        public bool PayedInFull { get; private set; }
        public decimal SEKAmount { get; private set; }
        public decimal CurrencyAmount { get; private set; }
        public string Currency { get; private set; }
        public ICollection<IAccountCoding> AccountCodings 
        { 
            get { return _accountCodings; } 
            set { _accountCodings = value; }
        }

        public void AddAccountCoding(IAccountCoding accountCoding)
        {
            _accountCodings.Add(accountCoding);
        }

        /// <summary>
        /// Replaced wholesale by the AccountCodings setter and by FlattenAccountCodings, so a
        /// collection fetched from the getter earlier stops tracking the invoice after balancing.
        /// </summary>
        private ICollection<IAccountCoding> _accountCodings = new List<IAccountCoding>();
        private DateTime? _lastPaymentDate;

        /// <summary>
        /// SEK per currency unit, rounded to two decimals with Math.Round's default to-even rule:
        /// 1050 / 100 gives 10.50, and 10.125 gives 10.12. A zero CurrencyAmount makes the division
        /// throw DivideByZeroException; a ratio rounding to zero, such as 0.004, throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public decimal Rate
        {
            get
            {
                var rate = Math.Round(SEKAmount / CurrencyAmount, 2);
                if (rate == 0)
                {
                    throw new ArgumentOutOfRangeException("Växelkursen kan aldrig vara 0");
                }
                return rate;
            }
        }
        /// <summary>
        /// Returns null whenever PayedInFull is false, even when the constructor received a date.
        /// </summary>
        public DateTime? LastPaymentDate
        {
            get { return PayedInFull ? _lastPaymentDate : null; }
            private set { _lastPaymentDate = value; }
        }

        public Invoice(IFiscalYear fiscalYear, LedgerSeries ledgerSeries, DateTime date, decimal sekAmount, decimal currencyAmount, string currency, 
                        ISupplier supplier, string externalId, DateTime? dueDate, string supplierInvoiceId, string ocrNumber, bool signed, 
                        string signedBy, bool payedInFull, DateTime? lastPaymentDate)
        {
            FiscalYear = fiscalYear;
            LedgerSeries = ledgerSeries;
            Date = date;
            SEKAmount = sekAmount;
            CurrencyAmount = currencyAmount;
            Currency = currency;
            Supplier = supplier;
            ExternalId = externalId;
            DueDate = dueDate;
            SupplierInvoiceId = supplierInvoiceId;
            OcrNumber = ocrNumber;
            Signed = signed;
            SignedBy = signedBy;
            PayedInFull = payedInFull;
            LastPaymentDate = lastPaymentDate;
        }

        /// <summary>
        /// The id is parsed with Convert.ToInt32, so a non-numeric id throws FormatException and a
        /// null id becomes 0, matching booking number 0.
        /// </summary>
        public bool IsMatch(string id)
        {
            return BookingNumber == Convert.ToInt32(id);
        }        

        public bool HasExternalId
        {
            get { return !string.IsNullOrEmpty(ExternalId); }
        }
        /// <summary>
        /// Amounts, supplier and codings are ignored. LastPaymentDate is read through its property,
        /// so two unpaid invoices match even if their stored dates differ.
        /// </summary>
        public bool Equals(IInvoice other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            return other.LedgerSeries == LedgerSeries && 
                other.BookingNumber == BookingNumber &&
                Date == other.Date &&
                PayedInFull == other.PayedInFull &&
                LastPaymentDate == other.LastPaymentDate;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (!(obj is IInvoice))
            {
                return false;
            }
            return Equals((IInvoice)obj);
        }

        /// <summary>
        /// Uses only fields that Equals also compares, so equal invoices hash alike; BookingNumber
        /// is settable, so do not change it while the invoice is a key in a hashed collection.
        /// </summary>
        public override int GetHashCode()
        {
            return LedgerSeries.GetHashCode()*397 ^ BookingNumber.GetHashCode();
        }

        public int CompareTo(IInvoice other)
        {
            return BookingNumber.CompareTo(other.BookingNumber);
        }

        public override string ToString()
        {
            return string.Format("{0}:{1}", LedgerSeries, BookingNumber);
        }

        /// <summary>
        /// Picks the account for a moved coding: the account itself when dates match, its
        /// TemporaryDebtAccount when booked before the invoice date, otherwise its
        /// TemporaryClaimsAccount.
        /// </summary>
        private static IAccount AccountToUse(IAccount account, DateTime invoiceDate, DateTime bookingDate)
        {
            if (bookingDate == invoiceDate)
            {
                return account;
            }

            return bookingDate < invoiceDate ? account.TemporaryDebtAccount : account.TemporaryClaimsAccount;
        }

        /// <summary>
        /// Example: invoice date D, two codings on an earlier day d, 100 SEK on account A and 20 on
        /// B. Day d totals 120, so pairs go on each account's temporary debt account: -100 and -20
        /// on d, +100 and +20 on D. Day d then nets to zero before flattening.
        /// </summary>
        public void BalanceAccountCodings()
        {
            // skapar temporärkonton där det behövs
            var dateAccountCodings = GetDateAccountCodings();

            // A copy of the current codings, so the originals stay next to the added pairs; the
            // invoice date and dates already summing to zero get no pairs.
            var newAccountCodings = new List<IAccountCoding>(_accountCodings);

            // för varje verifikationsdatum
            foreach (var bookingDate in dateAccountCodings.Keys)
            {
                if (bookingDate != Date &&
                    dateAccountCodings[bookingDate].SEKSum() != 0)
                {
                    
                    foreach (var accountCoding in dateAccountCodings[bookingDate])
                    {
                        // lägger till en konterring med negativt belopp som bokas på rätt datum
                        var bookingAccount = AccountToUse(accountCoding.Account, Date, accountCoding.BookingDate);
                        newAccountCodings.Add(new AccountCoding(bookingAccount, -accountCoding.SEKAmount, -accountCoding.CurrencyAmount, accountCoding.BookingDate));

                        // lägger till en konterring med positivt belopp som bokas på fakturan datum
                        newAccountCodings.Add(new AccountCoding(bookingAccount,  accountCoding.SEKAmount, accountCoding.CurrencyAmount, Date));

                        // summan av konteringarna på datumet blir 0.
                    }
                }
            }

            FlattenAccountCodings(newAccountCodings);
        }

        /// <summary>
        /// Project uses Project's overloaded ==, so equal-valued projects merge, while CostPool is
        /// an interface and == compares references.
        /// </summary>
        private static bool CanMerge(IAccountCoding a, IAccountCoding b)
        {
            return a.Account.Equals(b.Account) && 
                   a.BookingDate == b.BookingDate && 
                   a.Project == b.Project  && 
                   a.CostPool == b.CostPool;
        }

        /// <summary>
        /// Consumes the given list: each round takes the first remaining coding, sums every coding
        /// mergeable with it into one line carrying the first one's text, cost pool and project,
        /// and removes them. The loop ends provided each account equals itself. Lines summing to
        /// zero are kept.
        /// </summary>
        private void FlattenAccountCodings(List<IAccountCoding> accountCodings)
        {
            var ac = new List<IAccountCoding>();
            while (accountCodings.Count > 0)
            {
                var first = accountCodings[0];
                var list = accountCodings.FindAll(x => CanMerge(x, first));

                ac.Add(new AccountCoding(first.Account, list.SEKSum(), list.CurrencySum(), first.BookingDate, first.Text, first.CostPool, first.Project));
                accountCodings.RemoveAll(x => CanMerge(x, first));                     
            }
            _accountCodings = ac;            
        }

        private Dictionary<DateTime, List<IAccountCoding>> GetDateAccountCodings()
        {
            var dateKont = new Dictionary<DateTime, List<IAccountCoding>>();

            foreach (var accountCoding in _accountCodings)
            {
                if (!dateKont.ContainsKey(accountCoding.BookingDate))
                {
                    dateKont[accountCoding.BookingDate] = new List<IAccountCoding>();
                }
                dateKont[accountCoding.BookingDate].Add(accountCoding);
            }
            return dateKont;
        }
    }
}

/*
 * AccountCoding is one booking line: an account, a SEK amount and a currency amount, a booking
 * date, and optional text, cost pool and project. Every property has a private setter, so an
 * instance is fixed once constructed. The two shorter constructors chain to the full one and pass
 * null for whatever they leave out. The Account setter rejects null, so no instance can exist
 * without an account. Equality compares everything except CurrencyAmount, and the hash combines
 * only the account and the SEK amount, both of which take part in equality.
 */
using System;

// ReSharper disable once CheckNamespace
namespace Draravo.Model
{
    public class AccountCoding : IAccountCoding
    {
        /// <summary>
        /// This backing field lets the Account setter reject null before storing a value.
        /// </summary>
        private IAccount _account;

        public ICostPool CostPool { get; private set; }
        public decimal SEKAmount { get; private set; }
        public decimal CurrencyAmount { get; private set; }

        public DateTime BookingDate { get; private set; }

        public Project Project { get; private set; }

        public string Text { get; private set; }

        /// <summary>
        /// Text, cost pool and project are all left null.
        /// </summary>
        public AccountCoding(IAccount account, decimal sekAmount, decimal currencyAmount, DateTime bookingDate)
            : this(account, sekAmount, currencyAmount, bookingDate, null, null, null)
        { }

        public AccountCoding(IAccount account, decimal sekAmount, decimal currencyAmount, DateTime bookingDate, string text)
            : this(account, sekAmount, currencyAmount, bookingDate, text, null, null)
        {
        }

        public AccountCoding(IAccount account, decimal sekAmount, decimal currencyAmount, DateTime bookingDate, string text, ICostPool costPool, Project project)
        {
            Account = account;
            SEKAmount = sekAmount;
            CurrencyAmount = currencyAmount;
            BookingDate = bookingDate;
            CostPool = costPool;
            Project = project;
            Text = text;

            // Null or empty text skips this call and is stored unchanged.
            if (!string.IsNullOrEmpty(Text))
                Text = Text.Left(50);
        }


        public IAccount Account
        {
            get { return _account; }
            // The constructor's assignment also runs through this check, so a null account fails
            // construction with ArgumentNullException.
            private set
            {
                if (value == null)
                    throw new ArgumentNullException("Account", "Account can't be null");
                _account = value;
            }
        }

        public override string ToString()
        {
            return string.Format("{0} ({1}, {2}, \"{3}\")", Account,
                                 SEKAmount, BookingDate.ToShortDateString(), Text);
        }

        /// <summary>
        /// Only Equals(object) calls this overload. CurrencyAmount is not compared.
        /// </summary>
        private bool Equals(IAccountCoding other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // The comparison uses the other coding's account's Equals, with this account as the
            // argument.
            bool equals = other.Account.Equals(Account);
            equals &= other.SEKAmount == SEKAmount;
            equals &= BookingDate == other.BookingDate;
            // Cost pools are compared by reference, so two distinct cost-pool instances with the
            // same code and name make the codings unequal.
            equals &= ReferenceEquals(CostPool, other.CostPool);
            equals &= Project == other.Project;
            equals &= Text == other.Text;

            return equals;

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

            if (!(obj is IAccountCoding))
            {
                return false;
            }
            return Equals((IAccountCoding)obj);
        }

        public override int GetHashCode()
        {
            // Multiplication binds tighter than ^, so this is (account hash * 397) XOR the
            // amount's hash.
            return Account.GetHashCode() * 397 ^ SEKAmount.GetHashCode();
        }

    }
}

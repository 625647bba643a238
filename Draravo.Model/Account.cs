/*
 * Account is a ledger account record whose properties are all publicly settable, so they can be
 * filled either one by one after the parameterless constructor or all at once through the full
 * constructor. Equality compares only Id, Name, Rekoll, MomsKoll, ValidTo and ReskontraTyp, while
 * hashing, ordering and IsMatch use Id alone. Because equal accounts always share an Id, the
 * Id-only hash stays consistent with Equals. Equals(object) accepts any IAccount and delegates to
 * Equals(IAccount), so every equality check ends up on the same six-property comparison.
 */
using System;

// ReSharper disable once CheckNamespace
namespace Draravo.Model
{
    public class Account : IAccount, IComparable<IAccount>, IAmMatchable, IEquatable<IAccount>
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public KonteringsRegel Rekoll { get; set; }

        public KonteringsRegel? MomsKoll { get; set; }

        public DateTime? ValidTo { get; set; }

        public ReskontraTyp? ReskontraTyp { get; set; }

        public KontoTyp KontoTyp { get; set; }

        public IAccount TemporaryDebtAccount { get; set; }

        public IAccount TemporaryClaimsAccount { get; set; }

        public NormalKontering? Normsaldo { get; set; }

        public short Momsrad { get; set; }

        public string Motkonto { get; set; }

        public string Ikonto1 { get; set; }

        public string Ikonto2 { get; set; }
        public string KontoNr2 { get; set; }

        /// <summary>
        /// Det här kontot ska automatiskt bokas om i bokslutsregistreringen
        /// </summary>
        public NormalKontering NK { get; set; }

        /// <summary>
        /// Det här kontot ska hanteras som bokslutskonto
        /// </summary>
        public bool? NKkont { get; set; }

        /// <summary>
        /// Every property stays at its default, so Id and Name are null until they are set. Equals,
        /// CompareTo and GetHashCode dereference Id and throw NullReferenceException on such an
        /// instance.
        /// </summary>
        public Account()
        { }

        /// <summary>
        /// Each argument is copied to the property of the same name, and none of them is checked.
        /// </summary>
        public Account(string id, string name, KontoTyp kontoTyp, KonteringsRegel rekoll, KonteringsRegel? momsKoll, DateTime? validTo, ReskontraTyp? reskontraTyp, IAccount temporaryDebtAccount, IAccount temporaryClaimsAccount, short momsrad, string ikonto1, string ikonto2, string kontoNr2, string motkonto, NormalKontering? normsaldo, NormalKontering nK, bool? nKkont)
        {
            Id = id;
            Name = name;
            KontoTyp = kontoTyp;
            Rekoll = rekoll;
            MomsKoll = momsKoll;
            ValidTo = validTo;
            ReskontraTyp = reskontraTyp;
            TemporaryDebtAccount = temporaryDebtAccount;
            TemporaryClaimsAccount = temporaryClaimsAccount;
            Motkonto = motkonto;
            Momsrad = momsrad;
            Ikonto1 = ikonto1;
            Ikonto2 = ikonto2;
            KontoNr2 = kontoNr2;
            Normsaldo = normsaldo;
            NK = nK;
            NKkont = nKkont;
        }

        public override string ToString()
        {
            // For example, Id "1930" and Name "Bank" give "1930, Benämning: Bank".
            return string.Format("{0}, Benämning: {1}", Id, Name);
        }

        public bool Equals(IAccount other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Properties outside these six, such as KontoTyp, Momsrad, Motkonto, NK and the
            // temporary accounts, are ignored, so accounts that differ only there are equal. A
            // null Id or Name on this instance throws, while a null on other only makes the result
            // false.
            bool equals = Id.Equals(other.Id);
            equals &= Name.Equals(other.Name);
            equals &= Rekoll.Equals(other.Rekoll);
            // The nullable properties compare equal when both are null.
            equals &= MomsKoll.Equals(other.MomsKoll);
            equals &= ValidTo.Equals(other.ValidTo);
            equals &= ReskontraTyp.Equals(other.ReskontraTyp);

            return equals;
        }

        public int CompareTo(IAccount other)
        {
            // string.CompareTo compares by the current culture, not ordinally, and a null other
            // throws NullReferenceException.
            return Id.CompareTo(other.Id);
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

            // Any IAccount implementation passes this check, not only Account.
            if (!(typeof(IAccount)).IsInstanceOfType(obj))
            {
                return false;
            }

            return Equals((IAccount)obj);
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        /// <summary>
        /// This is an exact, case-sensitive string comparison against Id.
        /// </summary>
        public bool IsMatch(string id)
        {
            return Id == id;
        }
    }
}

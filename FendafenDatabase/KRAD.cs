/*
 * Maps one row of the Krad table, keyed by DbId, Kravnr and Radnr. KRAD_Key compares rows by
 * Kravnr and Radnr alone. Key() builds a new KRAD_Key from the entity's current numbers on each
 * call, so it reflects any later change to them.
 */
using FendafenInterface;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FendafenDatabase
{
    [Table("Krad")]
    public class KRAD : FendafenDatabase.IEfExtension<KRAD_Key>, FendafenInterface.IDefaultSetter, ISkyddadDbId
    {
        public void SetDefaults()
        {
            
        }

        /// <summary>
        /// The caller assigns DbId before saving, because the database does not generate it.
        /// </summary>
        [Key, Column(Order = 1), DatabaseGenerated(DatabaseGeneratedOption.None), FendafenTransferIgnore]
        public int DbId { get; set; }

        [Key, Column(Order = 2)]
        public int Kravnr { get; set; }
        [Key, Column(Order = 3)]
        public int Radnr { get; set; }
        public DateTime Kravdat { get; set; }
        public int Kravtyp { get; set; }
        public int Radtyp { get; set; }
        public string Kundnr { get; set; }
        public int? KravstegDok { get; set; }
        public int? KravstegFakt { get; set; }
        public int? Faktnr { get; set; }
        public string Text { get; set; }
        public DateTime? Datum1 { get; set; }
        public DateTime? Datum2 { get; set; }
        public int? Dagar { get; set; }
        public decimal? Belopp1 { get; set; }
        public decimal? Belopp2 { get; set; }
        public decimal? Rantesats { get; set; }
        public string Fordkto { get; set; }
        public DateTime Regdat { get; set; }
        public string Sign { get; set; }


        [ForeignKey("DbId")]
        public virtual Lagringsnyckel Nyckel { get; set; }

        /// <summary>
        /// DbId is left out, so rows under different DbId values that share Kravnr and Radnr give
        /// equal keys.
        /// </summary>
        public KRAD_Key Key()
        {
            return new KRAD_Key()
            {
                Kravnr = Kravnr,
                Radnr = Radnr
            };
        }
    }

    public class KRAD_Key : IEquatable<KRAD_Key>
    {
        public int Kravnr { get; set; }
        public int Radnr { get; set; }

        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                // Example: Kravnr 12 and Radnr 3 give 12 ^ 3 = 15, because an int hashes to its
                // own value.
                return Kravnr.GetHashCode() ^
                       Radnr.GetHashCode();
            }
        }
        /// <summary>
        /// The fields are compared one at a time and the method returns false at the first
        /// mismatch. Because it uses the same two fields as GetHashCode, equal keys always hash
        /// alike.
        /// </summary>
        public bool Equals(KRAD_Key other)
        {
            if (!Kravnr.Equals(other.Kravnr))
                return false;
            if (!Radnr.Equals(other.Radnr))
                return false;

            return true;
        }

        public override bool Equals(object obj)
        {
            // Any object that is not a KRAD_Key, null included, gives false before the typed
            // overload is reached.
            return obj is KRAD_Key && Equals((KRAD_Key) obj);
        }

        public override string ToString()
        {
            // Example: Kravnr 12 and Radnr 3 give 12:3.
            return string.Format("{0}:{1}", Kravnr, Radnr);
        }
    }

}

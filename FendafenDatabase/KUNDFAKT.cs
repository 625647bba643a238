/*
 * Maps one row of the Kundfakt table, keyed by DbId, Rekar, Serie and Faktnr. KUNDFAKT_Key
 * compares invoices on Rekar, Serie and Faktnr. SetDefaults fills the two dates marked
 * FendafenTransferIgnore from stored dates, so it must run after Faktdat and Senkondat hold their
 * values. Kund joins the invoice to its KUND through DbId and Kundnr.
 */
using FendafenInterface;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;

namespace FendafenDatabase
{
    [Table("Kundfakt"), DebuggerDisplay("{Serie}:{Faktnr}")]
    public class KUNDFAKT : FendafenDatabase.IEfExtension<KUNDFAKT_Key>, FendafenInterface.IDefaultSetter, ISkyddadDbId
    {
        /// <summary>
        /// Faktdat is copied into Forstkondat and Senkondat into SenkondatQA, overwriting anything
        /// set earlier. If this runs before those two are filled, both copies get
        /// DateTime.MinValue, the default for a DateTime.
        /// </summary>
        public void SetDefaults()
        {
            Forstkondat = Faktdat;
            SenkondatQA = Senkondat;
        }

        [Key, Column(Order = 1), DatabaseGenerated(DatabaseGeneratedOption.None), FendafenTransferIgnore]
        public int DbId { get; set; }

        /// <summary>
        /// Rekar is part of the database key and also of Key(), even though it is marked
        /// FendafenTransferIgnore.
        /// </summary>
        [Key, Column(Order = 2), FendafenTransferIgnore, Period]
        public int Rekar { get; set; }
        [Key, Column(Order = 3)]
        public int Serie { get; set; }
        [Key, Column(Order = 4)]
        public int Faktnr { get; set; }
        public DateTime Faktdat { get; set; }
        public string Kundnr { get; set; }
        public string OCRnr { get; set; }
        public DateTime? ModNetdat { get; set; }
        public string Fordkonto { get; set; }
        public decimal Faktbel { get; set; }
        public decimal Fordsaldo { get; set; }
        public string Valutakod { get; set; }
        public decimal Vkurs { get; set; }
        public decimal Vfaktbel { get; set; }
        public decimal Vfordsaldo { get; set; }
        public bool Reglerad { get; set; }
        public DateTime Senkondat { get; set; }
        public bool? EjKrav { get; set; }
        public bool? EjRanta { get; set; }
        [FendafenTransferIgnore]
        public bool SingleSettlement { get; set; }
        [FendafenTransferIgnore]
        public DateTime SenkondatQA { get; set; }
        [FendafenTransferIgnore]
        public DateTime Forstkondat { get; set; }

        [FendafenTransferIgnore]
        public string DebuggerDisplay
        {
            // This gives the same text as the DebuggerDisplay attribute. Example: Serie 2 and
            // Faktnr 1005 give 2:1005.
            get { return string.Format("{0}:{1}", Serie, Faktnr); }
        }

        [ForeignKey("DbId")]
        public virtual Lagringsnyckel Nyckel { get; set; }

        /// <summary>
        /// The link is resolved through DbId and Kundnr, so the customer must share this invoice's
        /// DbId.
        /// </summary>
        [ForeignKey("DbId, Kundnr")]
        public virtual KUND Kund { get; set; }

        /// <summary>
        /// Unlike the database key, this leaves DbId out.
        /// </summary>
        public KUNDFAKT_Key Key()
        {
            return new KUNDFAKT_Key()
            {
                Rekar = Rekar,
                Serie = Serie,
                Faktnr = Faktnr
            };
        }
    }

    public class KUNDFAKT_Key : IEquatable<KUNDFAKT_Key>
    {
        public int Rekar { get; set; }
        public int Serie { get; set; }
        public int Faktnr { get; set; }

        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                // Example: Rekar 3, Serie 1 and Faktnr 8 give 3 ^ 1 = 2, then 2 ^ 8 = 10.
                return Rekar.GetHashCode() ^
                       Serie.GetHashCode() ^
                       Faktnr.GetHashCode();
            }
        }
        public bool Equals(KUNDFAKT_Key other)
        {
            // The fields are checked in order and the method stops at the first difference. The
            // same three fields feed GetHashCode.
            if (!Rekar.Equals(other.Rekar))
                return false;
            if (!Serie.Equals(other.Serie))
                return false;
            if (!Faktnr.Equals(other.Faktnr))
                return false;

            return true;
        }

        public override string ToString()
        {
            // Example: Rekar 3, Serie 1 and Faktnr 8 give 3:1:8.
            return string.Format("{0}:{1}:{2}", Rekar, Serie, Faktnr);
        }
    }
}

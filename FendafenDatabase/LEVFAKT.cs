/*
 * Maps one row of the Levfakt table, keyed by DbId, Rekar, Serie and Anknr. LEVFAKT_Key compares
 * invoices on Rekar, Serie and Anknr and leaves DbId out. SetDefaults fills the two dates marked
 * FendafenTransferIgnore from Ankdat and Senkondat, so it must run after those are loaded. Lev
 * joins the invoice to its LEV through DbId and Levnr.
 */
using FendafenInterface;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;

namespace FendafenDatabase
{
    [Table("Levfakt"), DebuggerDisplay("{Serie}:{Anknr}")]
    public class LEVFAKT : FendafenDatabase.IEfExtension<LEVFAKT_Key>, FendafenInterface.IDefaultSetter, ISkyddadDbId
    {
        public void SetDefaults()
        {
            // Forstkondat takes Ankdat rather than Faktdat. Faktdat is nullable here and could not
            // be assigned to a non-nullable DateTime without a fallback. If this runs before
            // Ankdat and Senkondat are filled, both copies get DateTime.MinValue.
            Forstkondat = Ankdat;
            SenkondatQA = Senkondat;
        }

        [Key, Column(Order = 1), DatabaseGenerated(DatabaseGeneratedOption.None), FendafenTransferIgnore]
        public int DbId { get; set; }

        /// <summary>
        /// Rekar is part of both the database key and Key(), though it is marked
        /// FendafenTransferIgnore.
        /// </summary>
        [Key, Column(Order = 2), FendafenTransferIgnore, Period]
        public int Rekar { get; set; }
        [Key, Column(Order = 3)]
        public int Serie { get; set; }
        [Key, Column(Order = 4)]
        public int Anknr { get; set; }
        public DateTime Ankdat { get; set; }
        public string Levnr { get; set; }
        public int? BFOnr { get; set; }
        public bool Direktkoppl { get; set; }
        public string Vertext { get; set; }
        public string Faktnr { get; set; }
        public string Faktnr2 { get; set; }
        public string Vkundnr { get; set; }
        public string OCRnr { get; set; }
        public int? OCRbstyp { get; set; }
        public DateTime? Faktdat { get; set; }
        public int? Netvillk { get; set; }
        /// <summary>
        /// The Reg and Mod columns come in matching pairs: RegNetdat and ModNetdat, RegKrabdat and
        /// ModKrabdat, RegKrabsats and ModKrabsats, and RegAttest and ModAttest. This class keeps
        /// each as an independent column and copies nothing between them.
        /// </summary>
        public DateTime? RegNetdat { get; set; }
        public int? Krabvillk { get; set; }
        public DateTime? RegKrabdat { get; set; }
        public decimal? RegKrabsats { get; set; }
        public string Valutakod { get; set; }
        public bool RegAttest { get; set; }
        public string RegAttsign { get; set; }
        public string Avitext1 { get; set; }
        public string Avitext2 { get; set; }
        public string Avitext3 { get; set; }
        public string Avitext4 { get; set; }
        public string Skuldkto { get; set; }
        /// <summary>
        /// Faktbel, Restbel and Skuldsaldo each have a V-prefixed counterpart. The class stores all
        /// six side by side and computes none of them from Vkurs.
        /// </summary>
        public decimal Faktbel { get; set; }
        public decimal Vfaktbel { get; set; }
        public decimal Vkurs { get; set; }
        public decimal Restbel { get; set; }
        public decimal Vrestbel { get; set; }
        public decimal Skuldsaldo { get; set; }
        public decimal Vskuldsaldo { get; set; }
        public DateTime? ModNetdat { get; set; }
        public DateTime? ModKrabdat { get; set; }
        public decimal? ModKrabsats { get; set; }
        public bool ModAttest { get; set; }
        public string ModAttsign { get; set; }
        public bool Reglerad { get; set; }
        public bool RestSaknas { get; set; }
        public DateTime Senkondat { get; set; }
        public int Status { get; set; }
        public string Fangstref { get; set; }
        [FendafenTransferIgnore]
        public bool SingleSettlement { get; set; }
        [FendafenTransferIgnore]
        public DateTime SenkondatQA { get; set; }
        [FendafenTransferIgnore]
        public DateTime Forstkondat { get; set; }

        [FendafenTransferIgnore]
        public string DebuggerDisplay
        {
            // Example: Serie 1 and Anknr 57 give 1:57, the same text as the DebuggerDisplay
            // attribute.
            get { return string.Format("{0}:{1}", Serie, Anknr); }
        }

        [ForeignKey("DbId")]
        public virtual Lagringsnyckel Nyckel { get; set; }

        /// <summary>
        /// The link is resolved through DbId and Levnr, so the supplier must share this invoice's
        /// DbId.
        /// </summary>
        [ForeignKey("DbId, Levnr")]
        public virtual LEV Lev { get; set; }

        /// <summary>
        /// DbId is left out, so invoices under different DbId values can give equal keys.
        /// </summary>
        public LEVFAKT_Key Key()
        {
            return new LEVFAKT_Key()
            {
                Rekar = Rekar,
                Serie = Serie,
                Anknr = Anknr
            };
        }
    }

    public class LEVFAKT_Key : IEquatable<LEVFAKT_Key>
    {
        public int Rekar { get; set; }
        public int Serie { get; set; }
        public int Anknr { get; set; }

        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                // Example: Rekar 3, Serie 1 and Anknr 57 give 3 ^ 1 = 2, then 2 ^ 57 = 59.
                return Rekar.GetHashCode() ^
                       Serie.GetHashCode() ^
                       Anknr.GetHashCode();
            }
        }
        public bool Equals(LEVFAKT_Key other)
        {
            // The fields are compared in order and the method returns false at the first mismatch.
            // GetHashCode uses the same three fields.
            if (!Rekar.Equals(other.Rekar))
                return false;
            if (!Serie.Equals(other.Serie))
                return false;
            if (!Anknr.Equals(other.Anknr))
                return false;

            return true;
        }

        public override string ToString()
        {
            // Example: Rekar 3, Serie 1 and Anknr 57 give 3:1:57.
            return string.Format("{0}:{1}:{2}", Rekar, Serie, Anknr);
        }
    }
}

/*
 * DRAD maps a row of the Drad table, keyed by DbId, Serie, Doknr and Radnr, so rows sharing DbId,
 * Serie and Doknr are told apart by Radnr. Key() builds a DRAD_Key from the three non-DbId key
 * columns with Rekar fixed at 0, and DRAD_Key compares, hashes and prints those four values.
 * Nyckel joins the row to Lagringsnyckel on DbId.
 */
namespace FendafenDatabase
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using FendafenInterface;

    /// <summary>
    /// Database object
    /// </summary>
    [Table("Drad")]
    [System.Diagnostics.DebuggerDisplay("{Serie}:{Doknr}:{Radnr}")]
    public class DRAD : IEfExtension<DRAD_Key>, IDefaultSetter, ISkyddadDbId
    {
        public void SetDefaults()
        {
        }

        [Key]
        [Column(Order = 1)]
        [FendafenTransferIgnore]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int DbId { get; set; }

        [Key]
        [Column(Order = 2)]
        public int Serie { get; set; }

        [Key]
        [Column(Order = 3)]
        public int Doknr { get; set; }

        [Key]
        [Column(Order = 4)]
        public int Radnr { get; set; }

        public int Fakturaplac { get; set; }
        public bool Behallrad { get; set; }
        public DateTime Dokdat { get; set; }
        public string Kundnr { get; set; }
        public int Radtyp { get; set; }
        public string Artnr { get; set; }
        public bool OsynlArtnr { get; set; }
        public string Benemning { get; set; }
        /// <summary>
        /// Antal, Apris, Belopp and Inkpris are nullable, while Rabatt is not and so stays 0 unless
        /// set.
        /// </summary>
        public decimal? Antal { get; set; }
        public string Enhet { get; set; }
        public decimal? Apris { get; set; }
        public decimal Rabatt { get; set; }
        public int Momskat { get; set; }
        public decimal? Belopp { get; set; }
        public decimal? Inkpris { get; set; }
        public string Kontonr { get; set; }
        public string Kstnr { get; set; }
        public string Projnr { get; set; }
        public DateTime? Bokdatum { get; set; }

        #region Referencing objects

        [ForeignKey("DbId")]
        public virtual Lagringsnyckel Nyckel { get; set; }

        #endregion

        [FendafenTransferIgnore]
        public string DebuggerDisplay => $"{Serie}:{Doknr}:{Radnr}";

        public DRAD_Key Key()
        {
            // With Rekar always 0, two keys from DRAD rows are equal exactly when Serie, Doknr and
            // Radnr match, whatever their DbId.
            return new DRAD_Key
            {
                Rekar = 0,
                Serie = this.Serie,
                Doknr = this.Doknr,
                Radnr = this.Radnr
            };
        }
    }

    /// <summary>
    /// Database object key class
    /// </summary>
    public class DRAD_Key : IEquatable<DRAD_Key>
    {
        public int Rekar { get; set; }
        public int Serie { get; set; }
        public int Doknr { get; set; }
        public int Radnr { get; set; }

        /// <summary>
        /// Serie 1, Doknr 5 and Radnr 2 hash to 0^1^5^2 = 6 and print as "0:1:5:2". Any reordering
        /// of the same three values, such as Serie 2, Doknr 5 and Radnr 1, also hashes to 6.
        /// </summary>
        public override int GetHashCode()
        {
            return
                this.Rekar.GetHashCode() ^
                this.Serie.GetHashCode() ^
                this.Doknr.GetHashCode() ^
                this.Radnr.GetHashCode();
        }

        /// <summary>
        /// other must not be null; the first mismatching field ends the check.
        /// </summary>
        public bool Equals(DRAD_Key other)
        {
            if (!this.Rekar.Equals(other.Rekar)) return false;
            if (!this.Serie.Equals(other.Serie)) return false;
            if (!this.Doknr.Equals(other.Doknr)) return false;
            if (!this.Radnr.Equals(other.Radnr)) return false;
            return true;
        }

        public override string ToString()
        {
            return $"{Rekar}:{Serie}:{Doknr}:{Radnr}";
        }
    }
}

/*
 * BUDGET maps a row of the Budget table, keyed by DbId followed by Rekar, Budgetnr, Kontonr1, Dim
 * and Spec in that column order. Key() copies the five non-DbId key columns into a BUDGET_Key,
 * which supplies value equality, a hash and a colon-separated text form so keys can be compared or
 * used in hashed collections. Nyckel joins the row to Lagringsnyckel on DbId.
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
    [Table("Budget")]
    [System.Diagnostics.DebuggerDisplay("{Kontonr1}")]
    public class BUDGET : IEfExtension<BUDGET_Key>, IDefaultSetter, ISkyddadDbId
    {
        public void SetDefaults()
        {
        }

        /// <summary>
        /// The database does not generate DbId, so it has to be assigned before the row is saved.
        /// </summary>
        [Key]
        [Column(Order = 1)]
        [FendafenTransferIgnore]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int DbId { get; set; }

        [Key]
        [Column(Order = 2)]
        [Period]
        public int Rekar { get; set; }

        [Key]
        [Column(Order = 3)]
        public int Budgetnr { get; set; }

        [Key]
        [Column(Order = 4)]
        public string Kontonr1 { get; set; }

        [Key]
        [Column(Order = 5)]
        public int Dim { get; set; }

        [Key]
        [Column(Order = 6)]
        public string Spec { get; set; }

        /// <summary>
        /// Budget and B1 through B18 are nullable, so an unset amount stays null rather than 0;
        /// Fordeln is not nullable and stays 0 unless set, since SetDefaults assigns nothing.
        /// </summary>
        public decimal? Budget { get; set; }
        public decimal? B1 { get; set; }
        public decimal? B2 { get; set; }
        public decimal? B3 { get; set; }
        public decimal? B4 { get; set; }
        public decimal? B5 { get; set; }
        public decimal? B6 { get; set; }
        public decimal? B7 { get; set; }
        public decimal? B8 { get; set; }
        public decimal? B9 { get; set; }
        public decimal? B10 { get; set; }
        public decimal? B11 { get; set; }
        public decimal? B12 { get; set; }
        public decimal? B13 { get; set; }
        public decimal? B14 { get; set; }
        public decimal? B15 { get; set; }
        public decimal? B16 { get; set; }
        public decimal? B17 { get; set; }
        public decimal? B18 { get; set; }
        public int Fordeln { get; set; }
        public string Kontonr2 { get; set; }

        #region Referencing objects

        [ForeignKey("DbId")]
        public virtual Lagringsnyckel Nyckel { get; set; }

        #endregion

        [FendafenTransferIgnore]
        public string DebuggerDisplay => Kontonr1 ?? "";

        /// <summary>
        /// DbId is not copied, so rows that differ only in DbId produce equal keys.
        /// </summary>
        public BUDGET_Key Key()
        {
            return new BUDGET_Key
            {
                Rekar = Rekar,
                Budgetnr = Budgetnr,
                Kontonr1 = Kontonr1,
                Dim = Dim,
                Spec = Spec
            };
        }
    }

    public class BUDGET_Key : IEquatable<BUDGET_Key>
    {
        public int Rekar { get; set; }
        public int Budgetnr { get; set; }
        public string Kontonr1 { get; set; }
        public int Dim { get; set; }
        public string Spec { get; set; }

        /// <summary>
        /// Combines the field hashes with XOR, so Kontonr1 and Spec must be non-null, as their
        /// GetHashCode is called directly. Int hashes are the values themselves, so Rekar 1 with
        /// Budgetnr 2 and Rekar 2 with Budgetnr 1 both contribute 1^2 = 3; such keys share a hash
        /// and only Equals tells them apart.
        /// </summary>
        public override int GetHashCode()
        {
            return
                this.Rekar.GetHashCode() ^
                this.Budgetnr.GetHashCode() ^
                this.Kontonr1.GetHashCode() ^
                this.Dim.GetHashCode() ^
                this.Spec.GetHashCode();
        }

        /// <summary>
        /// other must not be null; fields are compared in declaration order and the first mismatch
        /// returns false. Generic collections reach this method through
        /// EqualityComparer&lt;BUDGET_Key&gt;.Default.
        /// </summary>
        public bool Equals(BUDGET_Key other)
        {
            if (!this.Rekar.Equals(other.Rekar)) return false;
            if (!this.Budgetnr.Equals(other.Budgetnr)) return false;
            // Ordinal comparison, as GetHashCode hashes the strings, like Arkivfil_Key's for file
            // names.
            if (!this.Kontonr1.Equals(other.Kontonr1, StringComparison.Ordinal)) return false;
            if (!this.Dim.Equals(other.Dim)) return false;
            if (!this.Spec.Equals(other.Spec, StringComparison.Ordinal)) return false;

            return true;
        }

        public override string ToString()
        {
            return $"{Rekar}:{Budgetnr}:{Kontonr1}:{Dim}:{Spec}";
        }
    }
}

/*
 * BifogadeFiler maps a row of the BifogadeFiler table, a FilePath stored under a key of DbId,
 * Rekar, Serie, Vernr and Filnr. The first four key columns also form the foreign key to VER, so
 * each row belongs to one VER row and Filnr separates rows that belong to the same VER row. Key()
 * copies the four non-DbId columns into a BifogadFil_Key, which gives value equality and a hash
 * for lookups.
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
    [Table("BifogadeFiler")]
    [System.Diagnostics.DebuggerDisplay("{Rekar}:{Serie}:{Vernr}:{Filnr}")]
    public class BifogadeFiler : IEfExtension<BifogadFil_Key>, IDefaultSetter, ISkyddadDbId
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
        public int Rekar { get; set; }
        [Key]
        [Column(Order = 3)]
        public int Serie { get; set; }
        [Key]
        [Column(Order = 4)]
        public int Vernr { get; set; }
        [Key]
        [Column(Order = 5)]
        public int Filnr { get; set; }
        public string FilePath { get; set; }

        #region Referencing objects

        [ForeignKey("DbId, Rekar, Serie, Vernr")]
        public virtual VER VerO { get; set; }

        [ForeignKey("DbId")]
        public virtual Lagringsnyckel Nyckel { get; set; }

        #endregion

        public BifogadFil_Key Key()
        {
            return new BifogadFil_Key
            {
                Rekar = this.Rekar,
                Serie = this.Serie,
                Vernr = this.Vernr,
                Filnr = this.Filnr
            };
        }
    }

    public class BifogadFil_Key : IEquatable<BifogadFil_Key>
    {
        public int Rekar { get; set; }
        public int Serie { get; set; }
        public int Vernr { get; set; }
        public int Filnr { get; set; }

        /// <summary>
        /// XOR of the four ints. For example, Rekar 3, Serie 1, Vernr 7 and Filnr 2 give 3^1^7^2 =
        /// 7. Equal values in two fields cancel, so Serie 5 with Vernr 5 contributes 0.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Rekar.GetHashCode() ^ this.Serie.GetHashCode() ^ this.Vernr.GetHashCode() ^ this.Filnr.GetHashCode();
        }

        /// <summary>
        /// other must not be null; all four fields must match, compared in declaration order.
        /// </summary>
        public bool Equals(BifogadFil_Key other)
        {
            if (!this.Rekar.Equals(other.Rekar)) return false;
            if (!this.Serie.Equals(other.Serie)) return false;
            if (!this.Vernr.Equals(other.Vernr)) return false;
            if (!this.Filnr.Equals(other.Filnr)) return false;

            return true;
        }
    }
}

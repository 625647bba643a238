/*
 * BSETT maps one row of the BSETT table to an Entity Framework entity whose primary key is DbId
 * followed by Namn. Key() returns only Namn as the row's key, and Nyckel links the row to its
 * Lagringsnyckel through the same DbId.
 */
namespace FendafenDatabase
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using FendafenInterface;

    /// <summary>
    /// Database object
    /// </summary>
    [Table("BSETT")]
    [System.Diagnostics.DebuggerDisplay("{Namn}")]
    public class BSETT : IEfExtension<string>, IDefaultSetter, ISkyddadDbId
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
        public string Namn { get; set; }
        public int? Tjenst { get; set; }
        public string Beskr { get; set; }
        public int? Bsettyp { get; set; }
        public string Likvidkto { get; set; }
        public int? Kontstrat { get; set; }
        public string Girokto { get; set; }
        public int? Tidbetdag { get; set; }
        public bool? Stdtjenst { get; set; }

        #region Referencing objects

        [ForeignKey("DbId")]
        public virtual Lagringsnyckel Nyckel { get; set; }

        #endregion

        /// <summary>
        /// DbId is left out, so rows with the same Namn under different DbId values give equal
        /// keys.
        /// </summary>
        public string Key()
        {
            return this.Namn;
        }
    }
}

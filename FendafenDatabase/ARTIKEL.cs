/*
 * Maps rows of the Artikel table for Entity Framework under a composite key of DbId and Artnr,
 * with a link to a Lagringsnyckel row through DbId. Key returns Artnr alone, which is why the
 * class implements IEfExtension with a string key.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
using FendafenInterface;

namespace FendafenDatabase
{
    [Table("Artikel")]
    [DebuggerDisplay("{Artnr} - {Benemning}")]
    public class ARTIKEL : IEfExtension<string>, IDefaultSetter, ISkyddadDbId
	{
        public void SetDefaults()
        {     
        }

        /// <summary>
        /// The caller assigns DbId, since the database never generates it; Nyckel is loaded through
        /// it.
        /// </summary>
        [Key]
        [Column(Order = 1)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [FendafenTransferIgnore]
		public int DbId { get; set; }

        [Key]
        [Column(Order = 2)]
        public string Artnr { get; set; }

        public string Benemning { get; set; }

        public bool OsynlArtnr { get; set; }

        public decimal? Antal { get; set; }

        public string Enhet { get; set; }

        public int Fakturaplac { get; set; }

        public decimal? Pris1 { get; set; }

        public decimal? Totalpris { get; set; }

        public decimal? Inkpris { get; set; }

        public decimal? Maxrab { get; set; }

        public decimal? Genomsnink { get; set; }

        public string Intkonto { get; set; }

        public string Lagerkonto { get; set; }

        public string Mfkonto { get; set; }

        public int Momskat { get; set; }

        public string Kommentar { get; set; }

        /// <summary>
        /// Builds the same "Artnr - Benemning" text as the DebuggerDisplay attribute and, like
        /// DbId, is marked FendafenTransferIgnore.
        /// </summary>
        [FendafenTransferIgnore]
        public string DebuggerDisplay { get { return Artnr + " - " + Benemning; } }

        [ForeignKey("DbId")]
        public virtual Lagringsnyckel Nyckel { get; set; }

        /// <summary>
        /// Returns Artnr only; DbId is not part of this key.
        /// </summary>
        public string Key()
        {
            return Artnr;
        }
    }
}

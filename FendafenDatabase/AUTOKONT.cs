/*
 * Maps rows of the Autokont table for Entity Framework under DbId and AKnamn, and Key returns
 * AKnamn alone as its string key.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
using FendafenInterface;

namespace FendafenDatabase
{
    [Table("Autokont")]
    [DebuggerDisplay("{AKnamn} - {Beskrivn}")]
    public class AUTOKONT : IEfExtension<string>, IDefaultSetter, ISkyddadDbId
	{
	    public AUTOKONT()
	    {

	    }

		public void SetDefaults()
		{
		}

        /// <summary>
        /// The database never generates DbId, so callers assign it; Nyckel is loaded through it.
        /// </summary>
        [Key]
        [Column(Order = 1)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [FendafenTransferIgnore]
		public int DbId { get; set; }

        [Key]
        [Column(Order = 2)]
        public string AKnamn { get; set; }

        public string Beskrivn { get; set; }

        public string Text { get; set; }

        public bool Rest { get; set; }

        public bool Direkt { get; set; }

        [ForeignKey("DbId")]
        public virtual Lagringsnyckel Nyckel { get; set; }

        public string Key()
		{
			return AKnamn;
		}
    }
}

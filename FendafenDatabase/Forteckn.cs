/*
 * Maps the Forteckn table, keyed by DbId and Konto. Each row links to a required KONTO through the
 * same two columns and holds its FORTPOST rows in Fortposter.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using FendafenInterface;

namespace FendafenDatabase {
	[Table("Forteckn")]
	[System.Diagnostics.DebuggerDisplay("{Konto}")]
	public class FORTECKN : IEfExtension<string>, IDefaultSetter, ISkyddadDbId {
		/// <summary>
		/// Starting with an empty set lets callers add posts to a new instance without a null
		/// check.
		/// </summary>
		public FORTECKN() {
			Fortposter = new HashSet<FORTPOST>();
		}

		public void SetDefaults() { }

		[Key, Column(Order = 1)]
		[FendafenTransferIgnore]
		[DatabaseGenerated(DatabaseGeneratedOption.None)]
		public int DbId { get; set; }

		[Key, Column(Order = 2)]
		[Required]
		public string Konto { get; set; }

		public string Konto2 { get; set; }
		public string Konto3 { get; set; }
		public string Nkonto1 { get; set; }
		public string Nkonto2 { get; set; }

		public FORT_TYP_ENUM Ftyp { get; set; }

		public bool Urkopplad { get; set; }

		[ForeignKey("DbId")]
		public virtual Lagringsnyckel Nyckel { get; set; }

		[ForeignKey("DbId, Konto")]
		[Required]
		public virtual KONTO KontoO { get; set; }

		public virtual ICollection<FORTPOST> Fortposter { get; set; }

		/// <summary>
		/// Only Konto is returned; DbId is not part of this key.
		/// </summary>
		public string Key() {
			return Konto;
		}
	}
}

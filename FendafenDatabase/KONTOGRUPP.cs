/*
 * Maps the Kontogrupp table, keyed by DbId and Id, with the group's accounts kept as one string
 * beside a label and NewLocation text.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using FendafenInterface;

namespace FendafenDatabase {
	[Table("Kontogrupp")]
	[System.Diagnostics.DebuggerDisplay("{Id} - {Accounts}")]
	public class KONTOGRUPP : IEfExtension<int>, IDefaultSetter, ISkyddadDbId
	{
		public void SetDefaults() { }

		[Key, Column(Order = 1)]
		[FendafenTransferIgnore]
		[DatabaseGenerated(DatabaseGeneratedOption.None)]
		public int DbId { get; set; }

		[Key, Column(Order = 2)]
		public int Id { get; set; }

		public string Accounts { get; set; }
		public string Label { get; set; }
		public string NewLocation { get; set; }

		[ForeignKey("DbId")]
		public virtual Lagringsnyckel Nyckel { get; set; }

		/// <summary>
		/// Returns Id without DbId, so it separates rows only within one DbId.
		/// </summary>
		public int Key() {
			return Id;
		}
	}
}

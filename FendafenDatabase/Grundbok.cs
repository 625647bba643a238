/*
 * Maps the Grundbok table, with one named series per row, keyed by DbId and Serie.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using FendafenInterface;

namespace FendafenDatabase {
	[Table("Grundbok")]
	[System.Diagnostics.DebuggerDisplay("{Serie} - {Benemning}")]
	public class GRUNDBOK : IEfExtension<int>, IDefaultSetter, ISkyddadDbId
	{
		public void SetDefaults() { }

		[Key, Column(Order = 1)]
		[FendafenTransferIgnore]
		public int DbId { get; set; }

		/// <summary>
		/// Serie values are supplied by the code, not generated by the database.
		/// </summary>
		[Key, Column(Order = 2)]
		[DatabaseGenerated(DatabaseGeneratedOption.None)]
		public int Serie { get; set; }

		public string Benemning { get; set; }

		[ForeignKey("DbId")]
		public virtual Lagringsnyckel Nyckel { get; set; }

		/// <summary>
		/// Returns Serie alone, so the key separates rows only within one DbId.
		/// </summary>
		public int Key() {
			return Serie;
		}
	}
}

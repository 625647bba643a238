/*
 * Maps the Foretag table, keyed by DbId plus Kortnamn, with plain name, registration and form
 * fields; the debugger shows each row as Kortnamn - Namn.
 */
using FendafenInterface;
using System.ComponentModel.DataAnnotations;

namespace FendafenDatabase
{
	[System.ComponentModel.DataAnnotations.Schema.Table("Foretag")]
	[System.Diagnostics.DebuggerDisplay("{Kortnamn} - {Namn}")]
	public class FORETAG : IDefaultSetter
	{
		public void SetDefaults() { }
		[Key, System.ComponentModel.DataAnnotations.Schema.Column(Order = 1)]
		[FendafenTransferIgnore]
		[System.ComponentModel.DataAnnotations.Schema.DatabaseGenerated(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None)]
		public int DbId { get; set; }

		[Key, System.ComponentModel.DataAnnotations.Schema.Column(Order = 2)]
		public string Kortnamn { get; set; }
		public string Namn { get; set; }
		public bool Ofullst { get; set; }
		public string Orgnr { get; set; }
		public int Fform { get; set; }
		/// <summary>
		/// The bool? and int? properties map to nullable columns, so null here means no stored
		/// value rather than false or zero.
		/// </summary>
		public bool? R2syst { get; set; }
		public bool? L2syst { get; set; }
		public int? Blankett { get; set; }
		public int? Fnr { get; set; }
	}
}

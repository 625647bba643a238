/*
 * Maps the Fotrans table, keyed by DbId, Forteckn, PostNr and the Rekar, Serie, Vernr and Radnr
 * line reference. Each row holds a date, an amount, an account number and a Nypost flag.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using FendafenInterface;

namespace FendafenDatabase
{
	[Table("Fotrans")]
	[System.Diagnostics.DebuggerDisplay("{Forteckn}.{PostNr}")]
	public class FOTRANS : IEfExtension<string>, IDefaultSetter, ISkyddadDbId
	{
		public void SetDefaults() { }

		[Key, Column(Order = 1)]
		[FendafenTransferIgnore]
		[DatabaseGenerated(DatabaseGeneratedOption.None)]
		public int DbId { get; set; }

		[Key, Column(Order = 2)]
		public string Forteckn { get; set; }

		[Key, Column(Order = 3)]
		public string PostNr { get; set; }

		public DateTime Datum { get; set; }

		/// <summary>
		/// The key goes on after Forteckn and PostNr in the order of the table's first index.
		/// </summary>
		[Key, Column(Order = 4)]
		[Period]
		public int Rekar { get; set; }

		[Key, Column(Order = 5)]
		public int Serie { get; set; }

		[Key, Column(Order = 6)]
		public int Vernr { get; set; }

		[Key, Column(Order = 7)]
		public int Radnr { get; set; }

		public decimal Belopp { get; set; }
		public string Kontonr { get; set; }
		public bool Nypost { get; set; }

		/// <summary>
		/// Has no setter, so Entity Framework does not map it to a column; it is rebuilt on every
		/// read.
		/// </summary>
		[FendafenTransferIgnore]
		public string DebuggerDisplay { get { return Forteckn + "." + PostNr; } }

		/// <summary>
		/// The key is built from Forteckn and PostNr alone, so all rows of one post share a key;
		/// Forteckn A1 and PostNr 3 give A1.3.
		/// </summary>
		public string Key() {
			return DebuggerDisplay;
		}

		[ForeignKey("DbId")]
		public virtual Lagringsnyckel Nyckel { get; set; }
	}
}

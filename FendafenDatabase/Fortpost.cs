/*
 * Maps the Fortpost table, keyed by DbId, Kontonr and PostNr. Forteckn navigates to the parent
 * FORTECKN through DbId and Kontonr, and Konter holds the linked SuperKONTER rows. Key() copies
 * Kontonr and PostNr into a FORTPOST_Key, which supplies value equality, hashing and a dotted text
 * form for use in dictionaries and sets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using FendafenInterface;

namespace FendafenDatabase {
	[Table("Fortpost")]
	[System.Diagnostics.DebuggerDisplay("{Kontonr}.{PostNr} - {PostNamn}")]
	public class FORTPOST : IEfExtension<FORTPOST_Key>, IDefaultSetter, ISkyddadDbId
	{
		public FORTPOST() {
			Konter = new HashSet<SuperKONTER>();
		}

		public void SetDefaults() { }

		[Key, Column(Order = 1)]
		[FendafenTransferIgnore]
		[DatabaseGenerated(DatabaseGeneratedOption.None)]
		public int DbId { get; set; }

		[Key, Column(Order = 2)]
		public string Kontonr { get; set; }

		[Key, Column(Order = 3)]
		public string PostNr { get; set; }
		public string PostNamn { get; set; }
		public DateTime IngDat { get; set; }
		public DateTime? ForfDag { get; set; }
		public string KundNr { get; set; }
		public string GiroNr { get; set; }

		/// <summary>
		/// Computed on each read from three stored fields and has no setter; for example, 1510, 7
		/// and Rent give 1510.7 - Rent.
		/// </summary>
		[FendafenTransferIgnore]
		public string DebuggerDisplay { get { return Kontonr + "." + PostNr + " - " + PostNamn; } }

		[ForeignKey("DbId")]
		public virtual Lagringsnyckel Nyckel { get; set; }

		[ForeignKey("DbId, Kontonr")]
		public virtual FORTECKN Forteckn { get; set; }

		public virtual ICollection<SuperKONTER> Konter { get; set; }


		public FORTPOST_Key Key() {
			return new FORTPOST_Key {
				Kontonr = this.Kontonr,
				PostNr = this.PostNr
			};
		}
	}

	[System.Diagnostics.DebuggerDisplay("{Kontonr}.{PostNr}")]
	public class FORTPOST_Key : IEquatable<FORTPOST_Key>
	{
		public string Kontonr { get; set; }
		public string PostNr { get; set; }

		public override int GetHashCode() {
			return Kontonr.GetHashCode() ^ PostNr.GetHashCode();
		}

		/// <summary>
		/// Comparison is ordinal, as GetHashCode hashes the strings, and a null Kontonr, PostNr or
		/// other throws.
		/// </summary>
		public bool Equals(FORTPOST_Key other) {
			if (!this.Kontonr.Equals(other.Kontonr, StringComparison.Ordinal))
				return false;

			if (!this.PostNr.Equals(other.PostNr, StringComparison.Ordinal))
				return false;

			return true;
		}

		/// <summary>
		/// Gives the same dotted form as the debugger display, for example 1510.7.
		/// </summary>
		public override string ToString() {
			return Kontonr + "." + PostNr;
		}
	}
}

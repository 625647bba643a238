/*
 * Maps the CorrectionText table, with one text row per Textradnr under a SuperKONTER line and a
 * six-part key of DbId, Rekar, Serie, Vernr, Radnr and Textradnr. The Konter navigation reuses the
 * first five key columns as its foreign key, and Nyckel reuses DbId. Key() copies the five
 * non-DbId parts into a CorrectionText_Key, whose Equals and GetHashCode let it serve as a
 * dictionary or set key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using FendafenInterface;

namespace FendafenDatabase {
	[Table("CorrectionText")]
	public class CorrectionText : IEfExtension<CorrectionText_Key>, IDefaultSetter, ISkyddadDbId
	{
		public void SetDefaults() { }

		[Key, Column(Order = 1)]
		[FendafenTransferIgnore]
		[DatabaseGenerated(DatabaseGeneratedOption.None)]
		public int DbId { get; set; }

		[Key, Column(Order = 2)]
		public int Rekar { get; set; }

		[Key, Column(Order = 3)]
		public int Serie { get; set; }

		[Key, Column(Order = 4)]
		public int Vernr { get; set; }

		[Key, Column(Order = 5)]
		public int Radnr { get; set; }

		[Key, Column(Order = 6)]
		public int Textradnr { get; set; }

		public RADTEXTTYP_ENUM Rattelsetyp { get; set; }
		public string RattelseText { get; set; }
		public DateTime RattelseDatum { get; set; }
		public string RattelseSign { get; set; }

		[ForeignKey("DbId")]
		public virtual Lagringsnyckel Nyckel { get; set; }

		[ForeignKey("DbId, Rekar, Serie, Vernr, Radnr")]
		public virtual SuperKONTER Konter { get; set; }


		/// <summary>
		/// DbId is left out, so rows under different DbId values with the same other five parts
		/// give equal keys.
		/// </summary>
		public CorrectionText_Key Key() {
			return new CorrectionText_Key { Rekar = this.Rekar, Serie = this.Serie, Vernr = this.Vernr, Radnr = this.Radnr, Textradnr = this.Textradnr };
		}
	}

	public class CorrectionText_Key : IEquatable<CorrectionText_Key>
	{
		public int Rekar { get; set; }
		public int Serie { get; set; }
		public int Vernr { get; set; }
		public int Radnr { get; set; }
		public int Textradnr { get; set; }

		/// <summary>
		/// int.GetHashCode returns the value itself, so parts 1, 2, 3, 4, 5 hash to 1 ^ 2 ^ 3 ^ 4 ^
		/// 5 = 1.
		/// </summary>
		public override int GetHashCode() {
			return Rekar.GetHashCode() ^ Serie.GetHashCode() ^ Vernr.GetHashCode() ^ Radnr.GetHashCode() ^ Textradnr.GetHashCode();
		}

		public bool Equals(CorrectionText_Key other) {
			if (!this.Rekar.Equals(other.Rekar))
				return false;

			if (!this.Serie.Equals(other.Serie))
				return false;

			if (!this.Vernr.Equals(other.Vernr))
				return false;

			if (!this.Radnr.Equals(other.Radnr))
				return false;

			if (!this.Textradnr.Equals(other.Textradnr))
				return false;

			return true;
		}
	}
}

/*
 * Maps the Konter table, with one booking line per Rekar, Serie, Vernr and Radnr under a DbId. Its
 * navigations to account, KST, project, VER and Lagringsnyckel are built on DbId plus the matching
 * columns. Dbelopp and Kbelopp split the signed Belopp into a positive and a negative side, and
 * Key() returns the four line parts as colon-separated text.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using FendafenInterface;

namespace FendafenDatabase {
	[Table("Konter")]
	[System.Diagnostics.DebuggerDisplay("{Rekar}:{Serie}:{Vernr}:{Radnr}")]
	public class KONTER : IEfExtension<string>, IDefaultSetter, ISkyddadDbId
	{
		public void SetDefaults() { }

		[Key, Column(Order = 1)]
		[DatabaseGenerated(DatabaseGeneratedOption.None)]
		[FendafenTransferIgnore]
		public int DbId { get; set; }

		[Key, Column(Order = 2)]
		[Period]
		public int Rekar { get; set; }
		[Key, Column(Order = 3)]
		public int Serie { get; set; }
		[Key, Column(Order = 4)]
		public int Vernr { get; set; }
		[Key, Column(Order = 5)]
		public int Radnr { get; set; }

		public string Kontonr { get; set; }
		[FendafenKeepNull]
		public string Kstnr { get; set; }
		[FendafenKeepNull]
		public string Projnr { get; set; }
		public string Dim3 { get; set; }
		public string Dim4 { get; set; }
		public decimal? Belopp { get; set; }
		public decimal? Antal { get; set; }
		public string Valuta { get; set; }

		[FendafenIgnoreAbnormals]
		public decimal? Vbelopp { get; set; }
		[FendafenIgnoreAbnormals]
		public decimal? Vkurs { get; set; }

		public DateTime Verdatum { get; set; }
		public DateTime Bokdatum { get; set; }
		public int Checksum { get; set; }

		[FendafenTransferIgnore]
		public decimal? Dbelopp { get { if (Belopp > 0) return Belopp; return null; } }
		[FendafenTransferIgnore]
		public decimal? Kbelopp { get { if (Belopp < 0) return -Belopp; return null; } }

		[FendafenTransferIgnore]
		public string DebuggerDisplay { get { return string.Format("{0}:{1}:{2}:{3}", Rekar, Serie, Vernr, Radnr); } }

		/// <summary>
		/// Matches the debugger display: Rekar 2, Serie 1, Vernr 40 and Radnr 3 give 2:1:40:3, and
		/// DbId is left out.
		/// </summary>
		public string Key() {
			return DebuggerDisplay;
		}

		[ForeignKey("DbId, Kontonr")]
		public virtual KONTO KontoO { get; set; }

		[ForeignKey("DbId, Kstnr")]
		public virtual KST KstO { get; set; }

		[ForeignKey("DbId, Projnr")]
		public virtual PROJEKT ProjektO { get; set; }

		[ForeignKey("DbId, Rekar, Serie, Vernr")]
		public virtual VER VerO { get; set; }

		[ForeignKey("DbId")]
		public virtual Lagringsnyckel Nyckel { get; set; }
	}
}

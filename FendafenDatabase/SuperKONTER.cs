/*
 * Maps the SuperKonter table, with one booking line per Rekar, Serie, Vernr and Radnr under a
 * DbId. It has navigations to account, KST, project, VER, FORTPOST, LEV, KUND and Lagringsnyckel,
 * plus a set of CorrectionText rows. SplitAmount reads a FORTECKN and decides whether the line's
 * amount goes to the belopp side or the motbelopp side. Key() wraps the four line parts in an
 * RSVR.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using FendafenInterface;

namespace FendafenDatabase {
	[Table("SuperKonter")]
	[System.Diagnostics.DebuggerDisplay("{Rekar}:{Serie}:{Vernr}:{Radnr}")]
	public class SuperKONTER : IEfExtension<RSVR>, IDefaultSetter, ISkyddadDbId {
		public SuperKONTER() {
			CorrectionTexts = new HashSet<CorrectionText>();
		}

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

		public string Kontonr { get; set; }
		public string EU { get; set; }
		public bool Auto { get; set; }
		public string Kstnr { get; set; }
		public string Projnr { get; set; }
		public string Dim3 { get; set; }
		public string Dim4 { get; set; }
		public decimal Belopp { get; set; }
		public decimal? Antal { get; set; }
		public string Valuta { get; set; }

		[FendafenIgnoreAbnormals]
		public decimal? Vbelopp { get; set; }
		[FendafenIgnoreAbnormals]
		public decimal? Vkurs { get; set; }

		public DateTime Verdatum { get; set; }
		public DateTime Bokdatum { get; set; }
		public int Checksum { get; set; }
		public int? Subvernr { get; set; }
		public int? Faktserie { get; set; }
		public int? Anknr { get; set; }
		public int Skrivtid { get; set; }
		public int? Konttyp { get; set; }
		public string Forteckn { get; set; }
		public string PostNr { get; set; }
		public bool Nypost { get; set; }
		public string Radtext { get; set; }
		public RADTEXTTYP_ENUM? Rattelsetyp { get; set; }
		public bool Eliminerad { get; set; }
		public string Levnr { get; set; }
		public string Kundnr { get; set; }

		/// <summary>
		/// Belopp is not nullable here, so Belopp 0 gives null on both sides and 120 gives Dbelopp
		/// 120 with Kbelopp null.
		/// </summary>
		[FendafenTransferIgnore]
		public decimal? Dbelopp { get { if (Belopp > 0) return Belopp; return null; } }
		[FendafenTransferIgnore]
		public decimal? Kbelopp { get { if (Belopp < 0) return -Belopp; return null; } }

		/// <summary>
		/// Formats only Rekar, Serie and Vernr, unlike the debugger attribute, which also shows
		/// Radnr.
		/// </summary>
		[FendafenTransferIgnore]
		public string DebuggerDisplay { get { return string.Format("{0}:{1}:{2}", Rekar, Serie, Vernr); } }

		public virtual ICollection<CorrectionText> CorrectionTexts { get; set; }

		[ForeignKey("DbId, Kontonr")]
		public virtual KONTO KontoO { get; set; }

		[ForeignKey("DbId, Kstnr")]
		public virtual KST KstO { get; set; }

		[ForeignKey("DbId, Projnr")]
		public virtual PROJEKT ProjektO { get; set; }

		[ForeignKey("DbId, Rekar, Serie, Vernr")]
		public virtual VER VerO { get; set; }

		[ForeignKey("DbId, Forteckn, PostNr")]
		public virtual FORTPOST Fortpost { get; set; }

		[ForeignKey("DbId")]
		public virtual Lagringsnyckel Nyckel { get; set; }

		[ForeignKey("DbId, Levnr")]
		public virtual LEV Lev { get; set; }

		[ForeignKey("DbId, Kundnr")]
		public virtual KUND Kund { get; set; }

		/// <summary>
		/// The first tuple element reports whether the line was booked, not a FORTECKN. At most one
		/// of the two amounts is nonzero, and forteckn must not be null.
		/// </summary>
		public (bool forteckn, decimal belopp, decimal motbelopp) SplitAmount(FORTECKN forteckn) {
			decimal belopp = default, motbelopp = default;
			bool booked = false;

			// TYP_LEVRESK flips the sign before any split: Belopp 100 becomes b = -100, so a
			// booked line gives belopp -100 and an unbooked one gives motbelopp 100.
			var b = forteckn.Ftyp == FORT_TYP_ENUM.TYP_LEVRESK ? -this.Belopp : this.Belopp;
			if (forteckn.Ftyp == FORT_TYP_ENUM.TYP_FORTECKN) {
				// String == compares ordinally, and a match on any of the three account fields
				// books the line; a null Kontonr matches a null Konto2 or Konto3.
				if (Kontonr == forteckn.Konto || Kontonr == forteckn.Konto2 || Kontonr == forteckn.Konto3) {
					booked = true;
					belopp = b;
				} else {
					motbelopp = -b;
				}
			} else {
				// For every other type, Nypost alone decides the side.
				if (Nypost) {
					booked = true;
					belopp = b;
				} else {
					motbelopp = -b;
				}
			}

			return (booked, belopp, motbelopp);
		}

		public RSVR Key() {
			return new RSVR(Rekar, Serie, Vernr, Radnr);
		}
	}
}

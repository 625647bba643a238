/*
 * Maps the Khuvud table, with one row per Kravnr under a DbId. Each row holds a header's date,
 * type, customer and address lines, handler names, invoice count and list, amount parts, nine text
 * lines, print flags, and the sender's identity, contact and payment details.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using FendafenInterface;

namespace FendafenDatabase {
	[Table("Khuvud")]
	public class KHUVUD : IEfExtension<int>, IDefaultSetter, ISkyddadDbId
	{
		public void SetDefaults() { }

		[Key, Column(Order = 1)]
		[FendafenTransferIgnore]
		[DatabaseGenerated(DatabaseGeneratedOption.None)]
		public int DbId { get; set; }

		[Key, Column(Order = 2)]
		public int Kravnr { get; set; }

		public DateTime Kravdat { get; set; }
		public int Kravtyp { get; set; }
		public string Kundnr { get; set; }
		public string Adress1 { get; set; }
		public string Adress2 { get; set; }
		public string Adress3 { get; set; }
		public string Adress4 { get; set; }
		public string Adress5 { get; set; }
		public string Handleggare1 { get; set; }
		public string Handleggare2 { get; set; }
		/// <summary>
		/// KravstegDok and InneharFsedel are nullable, so those columns allow null, while every
		/// other value-type property here must hold a value.
		/// </summary>
		public int? KravstegDok { get; set; }
		public int AntalFakt { get; set; }
		/// <summary>
		/// The invoice list is stored as one string next to AntalFakt; nothing in this class checks
		/// that the two agree.
		/// </summary>
		public string Fakturor { get; set; }
		public int Dagar { get; set; }
		/// <summary>
		/// The five amounts are stored as separate columns; this class does not compute Belopp from
		/// the others.
		/// </summary>
		public decimal Kapitalbel { get; set; }
		public decimal Rentebel { get; set; }
		public decimal Avgiftsbel { get; set; }
		public decimal Avrundning { get; set; }
		public decimal Belopp { get; set; }
		public string Text1 { get; set; }
		public string Text2 { get; set; }
		public string Text3 { get; set; }
		public string Text4 { get; set; }
		public string Text5 { get; set; }
		public string Text6 { get; set; }
		public string Text7 { get; set; }
		public string Text8 { get; set; }
		public string Text9 { get; set; }
		public bool SkrivHuvud { get; set; }
		public bool SkrivFot { get; set; }
		public string AvsOrgnr { get; set; }
		public bool? InneharFsedel { get; set; }
		public string Sate { get; set; }
		public string AvsMomsnr { get; set; }
		public string Dokavs { get; set; }
		public string AvsAdress1 { get; set; }
		public string AvsAdress2 { get; set; }
		public string AvsAdress3 { get; set; }
		public string AvsAdress4 { get; set; }
		public string Telefon { get; set; }
		public string Telefax { get; set; }
		public string Epost { get; set; }
		public string Webbadress { get; set; }
		public string Postgiro { get; set; }
		public string Bankgiro { get; set; }
		public DateTime Regdat { get; set; }
		public string Sign { get; set; }
		public string BIC { get; set; }
		public string IBAN { get; set; }

		[ForeignKey("DbId")]
		public virtual Lagringsnyckel Nyckel { get; set; }

		/// <summary>
		/// Returns Kravnr without DbId.
		/// </summary>
		public int Key() {
			return Kravnr;
		}
	}
}

/*
 * Maps one row of the Kund table, keyed by DbId and Kundnr, together with the KUNDFAKT rows linked
 * to it through Kundfakt. The constructor creates that collection empty, so invoices can be added
 * to a new instance straight away. Key() returns Kundnr alone, and the debugger shows Kundnr with
 * Forepers.
 */
using FendafenInterface;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;

namespace FendafenDatabase
{
    [Table("Kund"), DebuggerDisplay("{Kundnr} - {Forepers}")]
    public class KUND : FendafenDatabase.IEfExtension<string>, FendafenInterface.IDefaultSetter, ISkyddadDbId
    {
        public KUND()
        {
            this.Kundfakt = new HashSet<KUNDFAKT>();
        }
        public void SetDefaults()
        {
            
        }

        /// <summary>
        /// The caller chooses DbId. Together with Kundnr it forms the composite key, so one Kundnr
        /// may exist once per DbId.
        /// </summary>
        [Key, Column(Order = 1), DatabaseGenerated(DatabaseGeneratedOption.None), FendafenTransferIgnore]
        public int DbId { get; set; }

        /// <summary>
        /// Kundnr is the text key. Kundnrnum is a separate nullable column that this class does not
        /// derive from Kundnr or keep in step with it.
        /// </summary>
        [Key, Column(Order = 2)]
        public string Kundnr { get; set; }
        public int? Kundnrnum { get; set; }
        public string Orgnr { get; set; }
        public string Momsnr { get; set; }
        public string Forepers { get; set; }
        public string Adress1 { get; set; }
        public string Adress2 { get; set; }
        public string Postadr { get; set; }
        public string Land { get; set; }
        public string Telefon { get; set; }
        public string Telefon2 { get; set; }
        public string Mobiltelefon { get; set; }
        public string Telefax { get; set; }
        public string Epost { get; set; }
        public string Efaktura { get; set; }
        public bool Levadrsamma { get; set; }
        public string Lforepers { get; set; }
        public string Ladress1 { get; set; }
        public string Ladress2 { get; set; }
        public string Lpostadr { get; set; }
        public string Lland { get; set; }
        public string Refpers { get; set; }
        public int? Kredittid { get; set; }
        public decimal Rabatt { get; set; }
        public string Valutakod { get; set; }
        public string Sprak { get; set; }
        public string Fordkonto { get; set; }
        public string Kategori { get; set; }
        public string Kommentar { get; set; }
        public string Ordervarning { get; set; }
        public string AGKonto { get; set; }
        public string AGPersnr { get; set; }
        public string AGBetalarnr { get; set; }
        public int AGStatus { get; set; }
        public DateTime? AGDatum { get; set; }
        public string AGOrsak { get; set; }
        public DateTime? AGFrom { get; set; }
        public bool? EjAG { get; set; }


        /// <summary>
        /// This link matches on DbId alone.
        /// </summary>
        [ForeignKey("DbId")]
        public virtual Lagringsnyckel Nyckel { get; set; }


        /// <summary>
        /// Each KUNDFAKT in this collection points back through its own Kund navigation, which
        /// matches on DbId and Kundnr.
        /// </summary>
        public virtual ICollection<KUNDFAKT> Kundfakt { get; set; }

        public string Key()
        {
            return Kundnr;
        }
    }
}

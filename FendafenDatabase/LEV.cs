/*
 * Maps one row of the Lev table, keyed by DbId and Levnr, together with the LEVFAKT rows linked to
 * it in Levfakt. The constructor starts that collection empty, so invoices can be added to a new
 * instance at once. Key() returns Levnr alone, and the debugger shows Levnr with Levnamn.
 */
using FendafenInterface;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;

namespace FendafenDatabase
{
    [Table("Lev"), DebuggerDisplay("{Levnr} - {Levnamn}")]
    public class LEV : IEfExtension<string>, FendafenInterface.IDefaultSetter, ISkyddadDbId
    {
        public LEV()
        {
            this.Levfakt = new HashSet<LEVFAKT>();
        }
        public void SetDefaults()
        {
            
        }

        /// <summary>
        /// The caller assigns DbId because it is not generated. Together with Levnr it forms the
        /// key, so one Levnr can exist once per DbId.
        /// </summary>
        [Key, Column(Order = 1), DatabaseGenerated(DatabaseGeneratedOption.None), FendafenTransferIgnore]
        public int DbId { get; set; }

        [Key, Column(Order = 2)]
        public string Levnr { get; set; }
        /// <summary>
        /// Levnrnum and Levid are nullable columns of their own, and this class derives neither
        /// from Levnr.
        /// </summary>
        public int? Levnrnum { get; set; }
        public int? Levid { get; set; }
        public string Kategori { get; set; }
        public string Levnamn { get; set; }
        public string Adress1 { get; set; }
        public string Adress2 { get; set; }
        public string Postadr { get; set; }
        public string Land { get; set; }
        public string Telefon { get; set; }
        public string Telefax { get; set; }
        public string Orgnr { get; set; }
        public string Namn1 { get; set; }
        public int? Netvillk { get; set; }
        public int? Krabvillk { get; set; }
        public decimal? Krabsats { get; set; }
        public string Kundnr { get; set; }
        public string Bgnr { get; set; }
        public bool BgOCR { get; set; }
        public string Pgnr { get; set; }
        public bool PgOCR { get; set; }
        public string Konto3 { get; set; }
        public bool? Bsettfast { get; set; }
        public string Manlevbsett { get; set; }
        public string Kostkto { get; set; }
        public string Skuldkto { get; set; }
        public string Momskat { get; set; }
        public bool? Betsperr { get; set; }
        public string Valutakod { get; set; }
        public string Anm1 { get; set; }
        public string Anm2 { get; set; }
        public string Anm3 { get; set; }
        public string Anm4 { get; set; }
        /// <summary>
        /// Only Autogiro and VATnr carry FendafenTransferIgnoreIfMissing. All other columns here
        /// carry no such marker.
        /// </summary>
        [FendafenTransferIgnoreIfMissing]
        public bool Autogiro { get; set; } // Autogiro per leverantör
        [FendafenTransferIgnoreIfMissing]
        public string VATnr { get; set; } // Momsregistreringsnr

        [ForeignKey("DbId")]
        public virtual Lagringsnyckel Nyckel { get; set; }


        /// <summary>
        /// Each LEVFAKT in this collection links back through its Lev navigation, matched on DbId
        /// and Levnr.
        /// </summary>
        public virtual ICollection<LEVFAKT> Levfakt { get; set; }

        public string Key()
        {
            return Levnr;
        }
    }
}

/*
 * BYRA maps a row of the Byra table whose primary key is DbId alone, so the table holds at most
 * one row per DbId. Unlike the other entities in these files, it has no Key method and no Nyckel
 * navigation, and it implements only ISkyddadDbId.
 */
namespace FendafenDatabase
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using FendafenInterface;

    /// <summary>
    /// Database object
    /// </summary>
    [Table("Byra")]
    [System.Diagnostics.DebuggerDisplay("{Orgnr} - {Namn}")]
    public class BYRA : ISkyddadDbId
    {
        /// <summary>
        /// Leaves all properties at their type defaults: null for the strings and for Reserv6
        /// through Reserv10, and 0 for DbId.
        /// </summary>
        public void SetDefaults()
        {
        }

        [Key]
        [Column(Order = 1)]
        [FendafenTransferIgnore]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int DbId { get; set; }

        public string Orgnr { get; set; }
        public string Namn { get; set; }
        public string Kontakt { get; set; }
        public string Adress { get; set; }
        public string Postnr { get; set; }
        public string Ort { get; set; }
        public string Telefon { get; set; }
        public string Reserv1 { get; set; }
        public string Reserv2 { get; set; }
        public string Reserv3 { get; set; }
        public string Reserv4 { get; set; }
        public string Reserv5 { get; set; }
        public int? Reserv6 { get; set; }
        public int? Reserv7 { get; set; }
        public int? Reserv8 { get; set; }
        public int? Reserv9 { get; set; }
        public int? Reserv10 { get; set; }
    }
}

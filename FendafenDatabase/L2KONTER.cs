/*
 * Maps one row of the L2konter table, keyed by DbId, Rekar, Serie, Vernr and Radnr, carrying
 * Kontonr, Belopp and Bokdat. The debugger shows the four numeric key parts joined by colons, and
 * the DebuggerDisplay property builds the same text.
 */
using FendafenInterface;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;

namespace FendafenDatabase
{
    [Table("L2konter"), DebuggerDisplay("{Rekar}:{Serie}:{Vernr}:{Radnr}")]
    public class L2KONTER : IEfExtension<string>, FendafenInterface.IDefaultSetter, ISkyddadDbId
    {
        public void SetDefaults()
        {
            
        }

        /// <summary>
        /// The caller assigns DbId because it is not generated, and it leads the five-part key.
        /// </summary>
        [Key, Column(Order = 1), DatabaseGenerated(DatabaseGeneratedOption.None), FendafenTransferIgnore]
        public int DbId { get; set; }

        [Key, Column(Order = 2), Period]
        public int Rekar { get; set; }
        [Key, Column(Order = 3)]
        public int Serie { get; set; }
        [Key, Column(Order = 4)]
        public int Vernr { get; set; }
        /// <summary>
        /// Subvernr sits between key columns but is not part of the key. Two rows that differ only
        /// in Subvernr therefore share a key.
        /// </summary>
        public int? Subvernr { get; set; }
        [Key, Column(Order = 5)]
        public int Radnr { get; set; }
        public int? Konttyp { get; set; }
        public string Kontonr { get; set; }
        public decimal? Belopp { get; set; }
        public DateTime Bokdat { get; set; }
        public int? Faktserie { get; set; }
        public int? Anknr { get; set; }
        public int Skrivtid { get; set; }

        [FendafenTransferIgnore]
        public string DebuggerDisplay
        {
            // Example: Rekar 3, Serie 1, Vernr 12 and Radnr 2 give 3:1:12:2.
            get { return string.Format("{0}:{1}:{2}:{3}", Rekar, Serie, Vernr, Radnr); }
        }

        [ForeignKey("DbId")]
        public virtual Lagringsnyckel Nyckel { get; set; }

        public string Key()
        {
            throw new NotImplementedException();
        }
    }
}

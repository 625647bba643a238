/*
 * Maps one row of the Kst table, keyed by DbId and Kstnr. Key() returns Kstnr alone, and the
 * debugger shows the number with Kstnamn.
 */
using FendafenInterface;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;

namespace FendafenDatabase
{
    [Table("Kst"), DebuggerDisplay("{Kstnr} - {Kstnamn}")]
    public class KST : IEfExtension<string>, FendafenInterface.IDefaultSetter, ISkyddadDbId
    {
        public void SetDefaults()
        {
            
        }
        
        /// <summary>
        /// The caller assigns DbId because it is not generated, and it leads the composite key.
        /// </summary>
        [Key, Column(Order = 1), DatabaseGenerated(DatabaseGeneratedOption.None), FendafenTransferIgnore]
        public int DbId { get; set; }

        [Key, Column(Order = 2)]
        public string Kstnr { get; set; }
        public string Kstnamn { get; set; }

        [ForeignKey("DbId")]
        public virtual Lagringsnyckel Nyckel { get; set; }

        public string Key()
        {
            return Kstnr;
        }
    }
}

/*
 * Maps one row of the Kurvor table, keyed by DbId and the text Kort. Each row holds a description
 * and eighteen nullable decimal slots, T1 to T18, which this class stores without reading. Key()
 * returns Kort alone.
 */
using FendafenInterface;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FendafenDatabase
{
    [Table("Kurvor")]
    public class KURVOR : IEfExtension<string>, FendafenInterface.IDefaultSetter, ISkyddadDbId
    {
        public void SetDefaults()
        {
            
        }
        
        /// <summary>
        /// The caller sets DbId because it is not generated, and it leads the composite key.
        /// </summary>
        [Key, Column(Order = 1), DatabaseGenerated(DatabaseGeneratedOption.None), FendafenTransferIgnore]
        public int DbId { get; set; }

        [Key, Column(Order = 2)]
        public string Kort { get; set; }
        public string Beskrivn { get; set; }
        /// <summary>
        /// Each slot may be null on its own. Nothing here requires the slots to be filled in order
        /// or to add up to any total.
        /// </summary>
        public decimal? T1 { get; set; }
        public decimal? T2 { get; set; }
        public decimal? T3 { get; set; }
        public decimal? T4 { get; set; }
        public decimal? T5 { get; set; }
        public decimal? T6 { get; set; }
        public decimal? T7 { get; set; }
        public decimal? T8 { get; set; }
        public decimal? T9 { get; set; }
        public decimal? T10 { get; set; }
        public decimal? T11 { get; set; }
        public decimal? T12 { get; set; }
        public decimal? T13 { get; set; }
        public decimal? T14 { get; set; }
        public decimal? T15 { get; set; }
        public decimal? T16 { get; set; }
        public decimal? T17 { get; set; }
        public decimal? T18 { get; set; }


        [ForeignKey("DbId")]
        public virtual Lagringsnyckel Nyckel { get; set; }

        public string Key()
        {
            return Kort;
        }

       
    }
}

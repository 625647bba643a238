/*
 * Maps one row of the Pak table, keyed by DbId and the integer Turnr. Key() returns Turnr alone,
 * so this entity's key type is int rather than text or a composite.
 */
using FendafenInterface;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FendafenDatabase
{
    [Table("Pak")]
    public class PAK : IEfExtension<int>, FendafenInterface.IDefaultSetter, ISkyddadDbId
    {
        public void SetDefaults()
        {
            
        }
        
        /// <summary>
        /// The caller assigns DbId because the database does not generate it, and it leads the
        /// composite key.
        /// </summary>
        [Key, Column(Order = 1), DatabaseGenerated(DatabaseGeneratedOption.None), FendafenTransferIgnore]
        public int DbId { get; set; }

        [Key, Column(Order = 2)]
        public int Turnr { get; set; }
        public string Beskrivn { get; set; }
        /// <summary>
        /// Formel and Formel2 are held only as text. Nothing in this class parses or checks them.
        /// </summary>
        public string Formel { get; set; }
        public string Formel2 { get; set; }
        /// <summary>
        /// Multi, Ospec and the object flags are stored as given; this class does not interpret
        /// them.
        /// </summary>
        public int Multi { get; set; }
        public bool Ospec { get; set; }
        public string Dkonto { get; set; }
        public string Kkonto { get; set; }
        public bool Dobjekt { get; set; }
        public bool Kobjekt { get; set; }
        public string Reserv { get; set; }



        [ForeignKey("DbId")]
        public virtual Lagringsnyckel Nyckel { get; set; }

        public int Key()
        {
            return Turnr;
        }
    }
}

/*
 * Maps one Upak row, keyed by DbId, Serie, Rekar and Vernr, holding Formel and Formel2 strings, a
 * Multi integer and a Pstart to Pslut period pair. UPAK_Key holds the three non-DbId key values in
 * the order Rekar, Serie, Vernr. That order differs from the column order, but equality and
 * hashing do not depend on it.
 */
#region Using directives

using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using FendafenInterface;

#endregion

namespace FendafenDatabase
{
	[Table("Upak")]
	public partial class UPAK:
		IEfExtension<UPAK_Key>, IDefaultSetter, ISkyddadDbId
	{

		partial void OnSetDefaults();

		public void SetDefaults ()
		{
			OnSetDefaults();
		}

		
		[Key] 
		[Column(Order=1)] 
		[FendafenTransferIgnore] 
		[DatabaseGenerated(DatabaseGeneratedOption.None)] 
		public Int32 DbId { get; set; } 
		
		/// <summary>
		/// Serie is a key column but, like DbId, is marked FendafenTransferIgnore; SetDefaults here
		/// does not fill it, unlike in UPAKRAD.
		/// </summary>
		[Key] 
		[Column(Order=2)] 
		[FendafenTransferIgnore] 
		public System.Int32 Serie { get; set; } 
		
		[Key] 
		[Column(Order=3)] 
		[Period()]
		public Int32 Rekar { get; set; } 
		
		[Key] 
		[Column(Order=4)] 
		public Int32 Vernr { get; set; } 
		
		public System.String Formel { get; set; } 
		
		public System.String Formel2 { get; set; } 
		
		public Int32 Multi { get; set; } 
		
		public System.String Objekt { get; set; } 
		
		public System.String Fortspec { get; set; } 
		
		public System.String Forteckn { get; set; } 
		
		[Period()]
		public Int32 Pstart { get; set; } 
		
		[Period()]
		public Int32 Pslut { get; set; } 
		
		public System.String Reserv { get; set; } 

		[ForeignKey("DbId")]
		public virtual Lagringsnyckel Nyckel { get; set; }

		#region ConstructorGenerator

		public UPAK_Key Key()
		{
			return new UPAK_Key {Rekar = Rekar, Serie = Serie, Vernr = Vernr} ;
		}

		#endregion

	}

	#region Key class 

	public class UPAK_Key: IEquatable<UPAK_Key>
	{
		public int Rekar { get; set; }

		public int Serie { get; set; }

		public int Vernr { get; set; }


		/// <summary>
		/// XOR of the three int values; for example, 4 ^ 1 ^ 2 = 7.
		/// </summary>
		public override int GetHashCode()
			{ return Rekar.GetHashCode() ^ Serie.GetHashCode() ^ Vernr.GetHashCode(); }
    
		public bool Equals(UPAK_Key other)
		{
			if (!this.Rekar.Equals(other.Rekar))
				return false;

			if (!this.Serie.Equals(other.Serie))
				return false;

			if (!this.Vernr.Equals(other.Vernr))
				return false;

			return true;
		}

		/// <summary>
		/// Prints Rekar:Serie:Vernr; for example, Rekar 5, Serie 1 and Vernr 12 give "5:1:12".
		/// </summary>
		public override string ToString()
		{
			return string.Format("{0}:{1}:{2}", Rekar, Serie, Vernr);
		}

	}

	#endregion
}

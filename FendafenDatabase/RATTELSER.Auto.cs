/*
 * Maps one Rattelser row, which pairs a Rekar/Serie/Vernr triple, the same triple that keys VER,
 * with a second triple RRekar/RSerie/RVernr under a DbId. All seven columns form the key, so each
 * pair can appear at most once per DbId. RATTELSER_Key repeats the six non-DbId columns for
 * comparison and hashing. It has no ToString override, so it prints as its type name.
 */
#region Using directives

using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using FendafenInterface;

#endregion

namespace FendafenDatabase
{
	[Table("Rattelser")]
	public partial class RATTELSER:
		IEfExtension<RATTELSER_Key>, IDefaultSetter, ISkyddadDbId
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
		
		[Key] 
		[Column(Order=2)] 
		[Period()]
		public Int32 Rekar { get; set; } 
		
		[Key] 
		[Column(Order=3)] 
		public Int32 Serie { get; set; } 
		
		[Key] 
		[Column(Order=4)] 
		public Int32 Vernr { get; set; } 
		
		[Key] 
		[Column(Order=5)] 
		[Period()]
		public Int32 RRekar { get; set; } 
		
		[Key] 
		[Column(Order=6)] 
		public Int32 RSerie { get; set; } 
		
		[Key] 
		[Column(Order=7)] 
		public Int32 RVernr { get; set; } 

		[ForeignKey("DbId")]
		public virtual Lagringsnyckel Nyckel { get; set; }

		#region ConstructorGenerator

		public RATTELSER_Key Key()
		{
			return new RATTELSER_Key
			{ Rekar = Rekar, Serie = Serie, Vernr = Vernr, RRekar = RRekar, RSerie = RSerie, RVernr = RVernr };
		}

		#endregion

	}

	#region Key class 

	public class RATTELSER_Key: IEquatable<RATTELSER_Key>
	{
		public int Rekar { get; set; }

		public int Serie { get; set; }

		public int Vernr { get; set; }

		[Period()]
		public int RRekar { get; set; }

		public int RSerie { get; set; }

		public int RVernr { get; set; }


		/// <summary>
		/// Int32 hashes are the values themselves, so the hash is the XOR of the six fields; for
		/// example, Rekar 3 and Serie 5 with the rest zero give 3 ^ 5 = 6.
		/// </summary>
		public override int GetHashCode()
			{ return Rekar.GetHashCode() ^ Serie.GetHashCode() ^ Vernr.GetHashCode() ^ RRekar.GetHashCode() ^ RSerie.GetHashCode() ^ RVernr.GetHashCode(); }
    
		public bool Equals(RATTELSER_Key other)
		{
			if (!this.Rekar.Equals(other.Rekar))
				return false;

			if (!this.Serie.Equals(other.Serie))
				return false;

			if (!this.Vernr.Equals(other.Vernr))
				return false;

			if (!this.RRekar.Equals(other.RRekar))
				return false;

			if (!this.RSerie.Equals(other.RSerie))
				return false;

			if (!this.RVernr.Equals(other.RVernr))
				return false;

			return true;
		}

	}

	#endregion
}

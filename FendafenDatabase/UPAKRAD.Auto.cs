/*
 * Maps one Upakrad row: a numbered Steg under a Rekar/Serie/Vernr triple, like the one that keys
 * UPAK, within a DbId. SetDefaults sets Serie to SERIE_UPAK_ARS, so all rows created through it
 * share that one series. UPAKRAD_Key adds Steg to the triple for equality, hashing and printing.
 */
#region Using directives

using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using FendafenInterface;

#endregion

namespace FendafenDatabase
{
	[Table("Upakrad")]
	public partial class UPAKRAD:
		IEfExtension<UPAKRAD_Key>, IDefaultSetter, ISkyddadDbId
	{
        partial void OnSetDefaults();

        public void SetDefaults ()
        {
            // Serie is assigned before OnSetDefaults, so a partial implementation can still
            // override it; an object that never runs SetDefaults keeps Serie at 0.
            Serie = SERIE_UPAK_ARS;
            OnSetDefaults();
        }

        #region Upakrads serienr 

        public const int SERIE_UPAK_ARS = 9998;

        #endregion

		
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
		[FendafenTransferIgnore]
		public Int32 Serie { get; set; } 
		
		[Key] 
		[Column(Order=4)] 
		public Int32 Vernr { get; set; } 
		
		/// <summary>
		/// Steg is the last key column, so one triple can own many rows, one per step.
		/// </summary>
		[Key] 
		[Column(Order=5)] 
		public Int32 Steg { get; set; } 
		
		public System.Boolean Fortsrad { get; set; } 
		
		public System.String Alias { get; set; } 
		
		public System.Int32? Funktion { get; set; } 
		
		public System.String Formel { get; set; } 
		
		public System.Boolean? Dsaldo { get; set; } 
		
		public System.Decimal? Belopp { get; set; } 
		
		public System.Boolean? Procent { get; set; } 
		
		public System.String Reserv { get; set; } 

		[ForeignKey("DbId")]
		public virtual Lagringsnyckel Nyckel { get; set; }

		#region ConstructorGenerator

		public UPAKRAD_Key Key()
		{
			return new UPAKRAD_Key {Rekar = Rekar, Serie = Serie, Vernr = Vernr, Steg = Steg} ;
		}
		#endregion

	}

	#region Key class 

	public class UPAKRAD_Key: IEquatable<UPAKRAD_Key>
	{
		public int Rekar { get; set; }

		public int Serie { get; set; }

		public int Vernr { get; set; }

		public int Steg { get; set; }


		/// <summary>
		/// XOR of the four ints; in rows that keep the default Serie of 9998, only Rekar, Vernr and
		/// Steg vary.
		/// </summary>
		public override int GetHashCode()
			{ return Rekar.GetHashCode() ^ Serie.GetHashCode() ^ Vernr.GetHashCode() ^ Steg.GetHashCode(); }
    
		public bool Equals(UPAKRAD_Key other)
		{
			if (!this.Rekar.Equals(other.Rekar))
				return false;

			if (!this.Serie.Equals(other.Serie))
				return false;

			if (!this.Vernr.Equals(other.Vernr))
				return false;

			if (!this.Steg.Equals(other.Steg))
				return false;

			return true;
		}

		/// <summary>
		/// Example: Rekar 5, Serie 9998, Vernr 12 and Steg 3 print "5:9998:12:3".
		/// </summary>
		public override string ToString()
		{
			return string.Format("{0}:{1}:{2}:{3}", Rekar, Serie, Vernr, Steg);
		}

	}

	#endregion

}
